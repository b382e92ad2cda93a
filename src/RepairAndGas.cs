/*
 * Offers the player a repair or refuel, paid or free via a rewarded ad, while the truck stands in
 * this trigger. Entering fills the shared RepairGas panel and rewires its Pay and Watch buttons
 * for this station's Type. Pay calls Repair or Gas directly, while Watch hands the choice to the
 * rewarded-ad manager, which calls back into the nearest station. Repair and Gas refill the
 * dashboard gauge and the saved value, charge unless rewarded, and show a message that HideMessage
 * clears after three seconds.
 */
using static Custom;
using UnityEngine;
using UnityEngine.UI;

public class RepairAndGas : MonoBehaviour
{
    /// <summary>
    /// Stops the panel from being refilled while the truck is still inside; OnTriggerExit clears
    /// it.
    /// </summary>
    private bool hasEntered;
    /// <summary>
    /// Any value other than "Repair" is handled as a fuel station.
    /// </summary>
    public string Type = string.Empty;
    public float price = 1f;
    private void OnTriggerEnter(Collider c)
    {
        if (c.tag == "PlayerTraffic" && !hasEntered)
        {
            hasEntered = true;
            GameObject.Find("UI").transform.Find("RepairGas").gameObject.SetActive(true);

            // Resets the Watch button, which a failed ad load relabels "Video Error" and disables.
            GameObject.Find("UI/RepairGas/Bg/Watch/Text").GetComponent<Text>().text = "Watch Video";
            GameObject.Find("UI/RepairGas/Bg/Watch/").GetComponent<Button>().interactable = true;
            if (Type == "Repair")
            {
                // Listeners are cleared first because every station shares this panel; without
                // this, each visit would stack another handler.
                GameObject.Find("UI/RepairGas/Bg/Pay").GetComponent<Button>().onClick.RemoveAllListeners();
                GameObject.Find("UI/RepairGas/Bg/Pay").GetComponent<Button>().onClick.AddListener(() => Repair(false));


                GameObject.Find("UI/RepairGas/Bg/Watch").GetComponent<Button>().onClick.RemoveAllListeners();
                GameObject.Find("UI/RepairGas/Bg/Watch").GetComponent<Button>().onClick.AddListener(() =>
                {
                    var rewarded = GameObject.Find("Assets/Ads/RewardedVideo").GetComponent<RewardedAdsManager>();
                    rewarded.type = "Repair";
                    rewarded.ShowAd();
                });

                // Cost grows with missing health. For example, TruckDamage 0.5 with price 2 gives
                // 0.5 * 1000 = 500, truncated to int.
                int pay = (int)((1 - Prefs.TruckDamage) * (price * 500f));
                GameObject.Find("UI/RepairGas/Bg/Pay/Text").GetComponent<Text>().text = "Pay " + pay.MoneyStr();
                GameObject.Find("UI/RepairGas/Bg/Text").GetComponent<Text>().text = "Do you want to repair truck? It will cost " + pay.MoneyStr() + " \r\n\r\n Alternatively you can watch an ad video for <color=#008000ff>free</color> repair";
            }
            else
            {
                // The gauge fill is saved first so that the cost below uses the current fuel
                // level.
                Prefs.Fuel = GameObject.Find("UI/DashBoard/Fuel/Radial").GetComponent<Image>().fillAmount;

                GameObject.Find("UI/RepairGas/Bg/Pay").GetComponent<Button>().onClick.RemoveAllListeners();
                GameObject.Find("UI/RepairGas/Bg/Pay").GetComponent<Button>().onClick.AddListener(() => Gas(false));

                GameObject.Find("UI/RepairGas/Bg/Watch").GetComponent<Button>().onClick.RemoveAllListeners();
                GameObject.Find("UI/RepairGas/Bg/Watch").GetComponent<Button>().onClick.AddListener(() =>
                {
                    var rewarded = GameObject.Find("Assets/Ads/RewardedVideo").GetComponent<RewardedAdsManager>();
                    rewarded.type = "Gas";
                    rewarded.ShowAd();
                });

                // For example, Fuel 0.25 with price 2 gives 0.75 * 1600 = 1200. The litres shown
                // are money / price, here 600.
                int money = (int)((1 - Prefs.Fuel) * (price * 800f));
                GameObject.Find("UI/RepairGas/Bg/Pay/Text").GetComponent<Text>().text = "Pay " + money.MoneyStr();
                GameObject.Find("UI/RepairGas/Bg/Text").GetComponent<Text>().text = "Do you want to refill your truck?\n\n Fuel Needed : " + (int)(money / price) + " L\nTotal Cost : " + money.MoneyStr() + " \r\n\r\n Alternatively you can watch an ad video for <color=#008000ff>free</color> fuel";
            }
        }
    }
    /// <summary>
    /// Only the player's truck leaving hides the offer.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "PlayerTraffic")
        {
            hasEntered = false;
            GameObject.Find("UI").transform.Find("RepairGas").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Pay calls this with false and is charged the same formula as the offer showed; a rewarded ad
    /// calls it with true and it is free.
    /// </summary>
    public void Repair(bool isRewarded)
    {
        GameObject.Find("UI/DashBoard/TruckDamage/Radial").GetComponent<Image>().fillAmount = 1;
        GameObject.Find("UI/RepairGas").gameObject.SetActive(false);

        if (!isRewarded)
        {
            // Computed before TruckDamage is set to 1 below; in the other order the charge would
            // be zero.
            int moneyreduce = (int)((1 - Prefs.TruckDamage) * (price * 500f));

            Prefs.Money -= moneyreduce;
            Prefs.MoneySpent += moneyreduce;
        }
        Prefs.TruckDamage = 1f;

        GameObject.Find("UI/DashBoard/TruckDamage/Message/Image/Text").GetComponent<Text>().text = "Truck\r\nRepaired!";
        GameObject.Find("UI/DashBoard/TruckDamage/Message").gameObject.SetActive(true);
        StartCoroutine(HideMessage("Repair"));
    }
    public void Gas(bool isRewarded)
    {
        GameObject.Find("UI/DashBoard/Fuel/Radial").GetComponent<Image>().fillAmount = 1;
        GameObject.Find("UI/RepairGas").gameObject.SetActive(false);
        if (!isRewarded)
        {
            // Computed before Fuel is set to 1 below; in the other order the charge would be zero.
            int reduceMoney = (int)((1 - Prefs.Fuel) * (price * 800f));

            Prefs.Money -= reduceMoney;
            Prefs.MoneySpent += reduceMoney;
        }
        Prefs.Fuel = 1;
        GameObject.Find("UI/DashBoard/Fuel/Message").gameObject.SetActive(true);
        GameObject.Find("UI/DashBoard/Fuel/Message/Image/Text").GetComponent<Text>().text = "Truck\r\nRefilled!";
        StartCoroutine(HideMessage("Fuel"));
    }
    /// <summary>
    /// Waits three seconds of scaled time, then hides the message for the given kind. Any kind
    /// other than "Repair" hides the fuel message.
    /// </summary>
    private System.Collections.IEnumerator HideMessage(string Type)
    {
        yield return new WaitForSeconds(3);
        if (Type == "Repair")
        {
            GameObject.Find("UI/DashBoard/TruckDamage/Message").gameObject.SetActive(false);
        }
        else
        {
            GameObject.Find("UI/DashBoard/Fuel/Message").gameObject.SetActive(false);
        }
        yield break;
    }
}
