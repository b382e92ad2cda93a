/*
 * Shows a map part when a Player-tagged collider enters this trigger and hides it on exit. The
 * part's name is this object's name with "Load" removed. A name that matches a Cities value is
 * looked up under Map/Cities, and any other name directly under Map. The isLoaded and isUnloaded
 * flags make repeated enters or exits, with no opposite event between them, do nothing.
 */
using UnityEngine;
using static Custom;
using System;
using UnityEngine.SceneManagement;

public class LoadMap : MonoBehaviour {

    bool isLoaded;
    bool isUnloaded;

    void OnTriggerEnter(Collider other) {
        if (other.tag == "Player") {
            if (!isLoaded) {
                bool exist = false;
                // For example, "LoadHarbor" gives "Harbor".
                string city = transform.name.Replace("Load", string.Empty);
                foreach (Cities c in Enum.GetValues(typeof(Cities))) {
                    if (city == c.ToString()) exist = true;
                }
                GameObject.Find("Map").transform.Find((exist ? "Cities/" : string.Empty) + city).gameObject.SetActive(true);

                #region Manage Jobs location
                // For a city, its repair Jobs object is shown only while Prefs.Job.JobID is 0.
                if (exist) {
                    if (Prefs.Job.JobID == 0)
                        GameObject.Find("Map").transform.Find("Cities/" + city + "/" + city + "Repair/Jobs").gameObject.SetActive(true);
                    else
                        GameObject.Find("Map").transform.Find("Cities/" + city + "/" + city + "Repair/Jobs").gameObject.SetActive(false);
                }
                #endregion

                // This runs after the new part is activated. It frees unused assets and unloads
                // every asset bundle together with the objects loaded from them.
                Resources.UnloadUnusedAssets();
                AssetBundle.UnloadAllAssetBundles(true);

                //Load interstitial
                if (Prefs.member) {
                    GameObject.Find("Assets/Ads/Interstitial").GetComponent<InterstitialAdManager>().MapLoaded();
                }
            }
            // The flags are set even when loading was skipped, so only an exit re-arms loading.
            isLoaded = true;
            isUnloaded = false;
        }
    }

    void OnTriggerExit(Collider other) {
        if (other.tag == "Player") {
            if (!isUnloaded) {
                bool exist = false;
                string city = transform.name.Replace("Load", string.Empty);
                foreach (Cities c in Enum.GetValues(typeof(Cities))) {
                    if (city == c.ToString()) exist = true;
                }
                // The lookup repeats the enter logic, so the same object is hidden.
                GameObject.Find("Map").transform.Find((exist ? "Cities/" : string.Empty) + city).gameObject.SetActive(false);
            }
            isUnloaded = true;
            isLoaded = false;
        }
    }
}
