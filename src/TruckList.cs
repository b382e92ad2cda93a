/*
 * Builds a shop list from Trailers by cloning sampleTrailer once per entry, and handles buying.
 * Each row shows either Owned or a Buy button, based on Prefs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TruckList : MonoBehaviour
{
    [Serializable]
    public class Truck
    {
        public int Level;
        public string Name;
        public Sprite Image;
        public string Load;
        public float Price;
    }
    public Truck[] Trailers = new Truck[0];
    public GameObject sampleTrailer;

    public void SetNavTruck(string name)
    {
        transform.Find("Truck/Name").GetComponent<Text>().text = name;
    }

    public void SetList()
    {
        Transform content = transform.Find("ScrollView/Viewport/Content");
        // Old rows are destroyed at the end of the frame, so they are still children while new
        // rows are added.
        foreach (Transform item in content)
        {
            Destroy(item.gameObject);
        }
        // Rows are placed 160 apart starting at -80: -80, -240, -400 and so on. The content height
        // below is count*160.
        float m = -80;
        foreach (Truck t in Trailers)
        {
            Transform row = Instantiate(sampleTrailer, content).transform;
            row.gameObject.SetActive(true);
            row.name = t.Name;
            row.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, m);
            row.Find("Name").GetComponent<Text>().text = t.Name;
            row.Find("Image").GetComponent<Image>().sprite = t.Image;
            row.Find("Load").GetComponent<Text>().text = t.Load;
            row.Find("Lvl").GetComponent<Text>().text = "Lvl " + t.Level;
            row.Find("Buy/Text").GetComponent<Text>().text = TsTools.MoneyStr(t.Price);
            row.Find("Owned").gameObject.SetActive(Prefs.GetTruckBought(t.Name));
            row.Find("Buy").gameObject.SetActive(!Prefs.GetTruckBought(t.Name));
            // t and row are fresh in each foreach iteration, so each Buy button buys its own
            // entry.
            row.Find("Buy").GetComponent<Button>().onClick.AddListener(() =>
            {
                Buy(t, row);
            });
            m += -160;
        }
        content.GetComponent<RectTransform>().sizeDelta = new Vector2(1, Trailers.Length * 160);
    }

    void Buy(Truck t, Transform row)
    {
        // If the money is short, only NoMoney is shown and nothing is charged or saved.
        if (Prefs.Money < t.Price)
        {
            transform.Find("NoMoney").gameObject.SetActive(true);
            return;
        }
        Prefs.Money -= t.Price;
        Prefs.MoneySpent += t.Price;
        Prefs.SetTruckBought(t.Name);
        row.Find("Owned").gameObject.SetActive(true);
        row.Find("Buy").gameObject.SetActive(false);
        // The balance text on the Navigation profile panel is found two parents up and refreshed
        // after the purchase.
        transform.parent.parent.Find("Navigation/Panel/Profile/Panel/Balance").GetComponent<Text>().text = TsTools.MoneyStr(Prefs.Money);
    }
}
