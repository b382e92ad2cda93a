/*
 * Fills a more-games list from MoreGames and sends clicks back to it. On Start, InitPage sets the
 * icon, title and description for the first MoreGames.count entries and hides the rest. Click
 * handlers get the game index from the trailing digits of the clicked object's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISdkMoreGame : MonoBehaviour
{
    public GameObject thisGame;
    public GameObject secondGame;

    public GameObject[] banners;
    public GameObject[] dots;
    public GameObject[] allIconObj;

    private float timer;
    private int _index = 0;

    void InitUI()
    {
        InitPage();
    }

    void InitPage()
    {
        // Rows beyond the available game count are hidden, so a list with fewer games shows no
        // empty rows.
        int count = MoreGames.count;
        for (int i = 0; i < allIconObj.Length; i++)
        {
            if (i < count)
            {   
                GameObject icon = allIconObj[i];
                icon.transform.Find("Icon").GetComponent<RawImage>().texture = MoreGames.Instance.GetNormalIconTexture(i);
                icon.transform.Find("Title").GetComponent<Text>().text = MoreGames.Instance.GetMoreGameTitle(i);
                icon.transform.Find("Des").GetComponent<Text>().text = MoreGames.Instance.GetMoreGameDes(i);
            }
            else {
                allIconObj[i].SetActive(false);
            }
        }
    }

    void Start()
    {
        InvokeRepeating("UpdateBanner", 2f, 2f);
        InvokeRepeating("CheckDot", 0f, 0.5f);
        InitUI();
    }

    void Update()
    {
    }
    public void ClickIconURL(GameObject _obj)
    {
        // The first four characters of the name are skipped and the rest must be an integer, else
        // int.Parse throws. A name such as "Item2" gives index 2.
        int _index = int.Parse(_obj.name.Substring(4));
        MoreGames.Instance.ClickUrl(_index);
    }

    void UpdateBanner()
    {
    }

        void CheckDot()
    {
    }

    void ClickBannerURL(GameObject obj)
    {
        // Same scheme as ClickIconURL, with a six-character prefix before the index.
        int _index = int.Parse(obj.name.Substring(6));
        MoreGames.Instance.ClickSpecialUrl(_index);
    }

    public void OnBtnCloseClick()
    {
        MoreGames.Instance.CloseMoreGames();
    }
}
