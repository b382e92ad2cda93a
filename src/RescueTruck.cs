/*
 * Runs the road-assistance menu, which recovers the truck for a fixed 500 or for a rewarded ad.
 * ShowUI freezes time and names the destination. Video asks the ad manager for a "Rescue" reward,
 * which calls Rescue(true). Rescue charges unless rewarded, then teleports either the lone truck
 * to the nearest spawn area or, when Prefs.IsTrailerContacted is set, the truck and its trailer
 * onto the nearest navigation-path point. It ends with HideUI, which restores time.
 */
using static Custom;
using FluffyUnderware.Curvy;
using UnityEngine;
using UnityEngine.UI;

public class RescueTruck : MonoBehaviour
{
    /// <summary>
    /// Shown instead of rescuing when an unrewarded rescue cannot be paid for.
    /// </summary>
    public GameObject NoMoney;
    public void ShowUI()
    {
        // Time and physics steps stay frozen while the menu is open; HideUI restores both.
        Time.timeScale = 0;
        Time.fixedDeltaTime = 0;

        GameObject.Find("UI").transform.Find("RescueMenu").gameObject.SetActive(true);

        if (Prefs.IsTrailerContacted)
        {
            GameObject.Find("UI/RescueMenu/Window/Text").GetComponent<Text>().text = "Road assistance will take your vehicle to the road for " + TsTools.MoneyStr(500f);
        }
        else
        {
            string name = string.Empty;
            // Areas farther away than this starting value are never chosen; if none is closer, the
            // name stays empty.
            float minDist = 1500000f;
            Transform trans = FindObjectOfType<RCC_CarControllerV3>().transform;

            // Picks the area whose TrailerSpawn child is nearest the truck, the same rule Rescue
            // uses to choose where the truck goes.
            foreach (Transform item in GameObject.Find("Areas/SpawnPoints").transform)
            {
                float d = Vector3.Distance(item.Find("TrailerSpawn").transform.position, trans.position);
                if (d < minDist)
                {
                    minDist = d;
                    name = item.name;
                }
            }

            GameObject.Find("UI/RescueMenu/Window/Text").GetComponent<Text>().text = "Road assistance will take your vehicle to " + name + " for " + TsTools.MoneyStr(500f) + string.Empty;
        }

        GameObject.Find("UI/RescueMenu/Window/Yes/Text").GetComponent<Text>().text = "Pay " + TsTools.MoneyStr(500f);
        GameObject.Find("UI/RescueMenu/Window/Video/Text").GetComponent<Text>().text = "Watch Video";
        GameObject.Find("UI/RescueMenu/Window/Video").GetComponent<Button>().interactable = true;
    }
    public void HideUI()
    {
        // The physics step is read back from RCC settings because ShowUI set it to zero.
        Time.timeScale = 1;
        Time.fixedDeltaTime = RCC_Settings.instance.fixedTimeStep;

        GameObject.Find("UI").transform.Find("RescueMenu").gameObject.SetActive(false);
    }
    public void Video()
    {
        var rewarded = GameObject.Find("Assets/Ads/RewardedVideo").GetComponent<RewardedAdsManager>();
        rewarded.type = "Rescue";
        rewarded.ShowAd();
    }
    /// <summary>
    /// isRewarded is true only from the ad reward. Otherwise the player needs at least 500; when
    /// short, NoMoney is shown and the method returns before HideUI, so the menu stays open and
    /// time stays frozen.
    /// </summary>
    public void Rescue(bool isRewarded)
    {
        if (!isRewarded)
        {
            if (Prefs.Money >= 500f)
            {
                Prefs.Money -= 500f;
                Prefs.MoneySpent += 500f;
            }
            else
            {
                NoMoney.SetActive(true);
                return;
            }
        }
        GameObject truck = FindObjectOfType<RCC_CarControllerV3>().gameObject;
        if (!Prefs.IsTrailerContacted)
        {
            string name = string.Empty;
            Transform spawn = null;
            float minDist = 1500000f;
            // Distance is measured to each area's TrailerSpawn, but the truck is placed at the
            // winning area's TruckSpawn.
            foreach (Transform item in GameObject.Find("Areas/SpawnPoints").transform)
            {
                float d = Vector3.Distance(item.Find("TrailerSpawn").transform.position, truck.transform.position);
                if (d < minDist)
                {
                    minDist = d;
                    name = item.name;
                    spawn = item.Find("TruckSpawn").transform;
                }
            }
            // The body is put to sleep and its velocity zeroed before the teleport so no momentum
            // carries over; it is woken afterwards.
            truck.GetComponent<Rigidbody>().Sleep();
            truck.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);

            truck.transform.Find("Chassis/Head").GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            truck.transform.position = spawn.position;
            truck.transform.rotation = spawn.rotation;

            // The Head child is reset to a fixed local pose. The listed truck names get a -90
            // degree X rotation and all others get none.
            truck.transform.Find("Chassis/Head").transform.localPosition = new Vector3(0.0f, 1.85f, 1.7f);
            truck.transform.Find("Chassis/Head").transform.localRotation = truck.name == "Daf" || truck.name == "Iveco" || truck.name == "Ford" || truck.name == "Renault" || truck.name == "Scania" ? Quaternion.Euler(-90f, 0f, 0f) : Quaternion.Euler(0f, 0f, 0f);

            truck.GetComponent<Rigidbody>().WakeUp();
        }
        else
        {
            var trailer = GameObject.FindWithTag("Trailer");
            float minDist = 1500000f;
            Transform spawn = null;
            bool isBackwards = false;
            // Scans every child point of every navigation path and keeps the one nearest the
            // truck.
            foreach (Transform item in GameObject.Find("NavigationPath").transform)
            {
                foreach (Transform point in item.transform)
                {
                    float d = Vector3.Distance(point.position, truck.transform.position);
                    if (d < minDist)
                    {
                        minDist = d;
                        spawn = point;
                        // A path with non-straight arrows, or a name containing "enter", flips the
                        // truck 180 degrees after the teleport.
                        isBackwards = (item.GetComponent<NavigationPath>() && !item.GetComponent<NavigationPath>().IsArrowsStraight) || item.name.ToLower().Contains("enter");
                    }
                }
            }
            // Bakes the chosen spline segment's orientation before its rotation is copied onto the
            // truck below.
            spawn.GetComponent<CurvySplineSegment>().BakeOrientation(true);

            truck.GetComponent<Rigidbody>().velocity = Vector3.zero;
            truck.GetComponent<Rigidbody>().Sleep();

            truck.transform.Find("Chassis/Head").GetComponent<Rigidbody>().velocity = Vector3.zero;
            truck.transform.Find("Chassis/Head").GetComponent<Rigidbody>().Sleep();

            trailer.GetComponent<Rigidbody>().velocity = Vector3.zero;
            trailer.GetComponent<Rigidbody>().Sleep();

            // The truck is placed three units below the path point.
            truck.transform.position = new Vector3(spawn.position.x, spawn.position.y - 3, spawn.position.z);
            truck.transform.Find("Chassis/Head").transform.localPosition = new Vector3(0.0f, 1.85f, 1.7f);
            truck.transform.Find("Chassis/Head").transform.localRotation = truck.name == "Daf" || truck.name == "Iveco" || truck.name == "Ford" || truck.name == "Renault" || truck.name == "Scania" ? Quaternion.Euler(-90f, 0f, 0f) : Quaternion.Euler(0f, 0f, 0f);
            truck.transform.rotation = spawn.rotation;

            truck.GetComponent<Rigidbody>().WakeUp();
            truck.transform.Find("Chassis/Head").GetComponent<Rigidbody>().WakeUp();
            trailer.GetComponent<Rigidbody>().WakeUp();

            // The flip comes after the spline rotation so that the trailer, aligned next, faces
            // the same way.
            if (isBackwards)
                truck.transform.Rotate(0, 180, 0);

            trailer.transform.rotation = truck.transform.rotation;

            Vector3 targetConnectPointPos = truck.transform.Find("Static/ConnectPoint").transform.position;
            Vector3 connectLocalPos = trailer.transform.Find("Static/ConnectPoint").localPosition;
            // Places the trailer so that its ConnectPoint meets the truck's. The offset is built
            // from the trailer connect point's local height (made positive) and depth, then
            // rotated by the trailer's yaw minus 180 degrees.
            trailer.transform.position = targetConnectPointPos + Quaternion.Euler(0, trailer.transform.eulerAngles.y - 180f, 0) * new Vector3(0, Mathf.Abs(connectLocalPos.y), connectLocalPos.z);

            trailer.GetComponent<Rigidbody>().isKinematic = false;
            // The joint anchor takes the truck ConnectPoint's local height and depth, with x
            // forced to zero.
            trailer.GetComponent<ConfigurableJoint>().connectedAnchor = new Vector3(0, truck.transform.Find("Static/ConnectPoint").transform.localPosition.y, truck.transform.Find("Static/ConnectPoint").transform.localPosition.z);


            // Any collider named "Player Sensor" within 15 units of the spawn point has its parent
            // object deactivated.
            Collider[] hitColliders = Physics.OverlapSphere(spawn.position, 15);
            for (int i = 0; i < hitColliders.Length; i++)
            {
                if (hitColliders[i].name == "Player Sensor")
                {
                    hitColliders[i].transform.parent.gameObject.SetActive(false);
                }
            }
        }
        // Both paid and rewarded paths end here, unfreezing time and closing the menu.
        HideUI();
    }
}
