using UnityEngine;
using static Custom;
using System;
using UnityEngine.SceneManagement;

public class LoadMap : MonoBehaviour {

    bool isins;
    bool isunl;

    void OnTriggerEnter(Collider other) {
        if (other.tag == "Player") {
            if (!isins) {
                bool exist = false;
                // The trigger is named "<City>Load". Enum cities sit under Map/Cities, other areas
                // directly under Map.
                string city = transform.name.Replace("Load", string.Empty);
                foreach (Cities c in Enum.GetValues(typeof(Cities))) {
                    if (city == c.ToString()) exist = true;
                }
                GameObject.Find("Map").transform.Find((exist ? "Cities/" : string.Empty) + city).gameObject.SetActive(true);

                #region Manage Jobs location
                if (exist) {
                    // Job markers show only while no job is active.
                    if (Prefs.Job.JobID == 0)
                        GameObject.Find("Map").transform.Find("Cities/" + city + "/" + city + "Repair/Jobs").gameObject.SetActive(true);
                    else
                        GameObject.Find("Map").transform.Find("Cities/" + city + "/" + city + "Repair/Jobs").gameObject.SetActive(false);
                }
                #endregion

                // Runs after the area is switched on.
                Resources.UnloadUnusedAssets();
                AssetBundle.UnloadAllAssetBundles(true);

                //Load interstitial
                if (Prefs.member) {
                    GameObject.Find("Assets/Ads/Interstitial").GetComponent<InterstitialAdManager>().MapLoaded();
                }
            }
            // These flags stop repeated enters or exits from reloading or unloading the area
            // again.
            isins = true;
            isunl = false;
        }
    }

    void OnTriggerExit(Collider other) {
        if (other.tag == "Player") {
            if (!isunl) {
                bool exist = false;
                string city = transform.name.Replace("Load", string.Empty);
                foreach (Cities c in Enum.GetValues(typeof(Cities))) {
                    if (city == c.ToString()) exist = true;
                }
                GameObject.Find("Map").transform.Find((exist ? "Cities/" : string.Empty) + city).gameObject.SetActive(false);
            }
            isunl = true;
            isins = false;
        }
    }
}
