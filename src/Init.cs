/*
 * Restores the saved session and steers navigation for the current job. Start reads Prefs to place
 * the truck, set the sky time, upgrades, damage gauge, volume and control settings. If a job is
 * active, it then spawns the trailer and either reconnects it a frame later through Hitch or
 * points navigation at it. Update turns the truck's Arrow toward target. While delivering, it also
 * computes the percent done; otherwise it shows the connect button when the truck is near the
 * trailer. SetNavigation, FinishJob and SaveGame are called from outside, for example FinishJob
 * from JobFunctions through Camera.main.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Init : MonoBehaviour
{
    public GameObject parkSpot;
    public float _navYuzde;
    Transform truck;
    Transform target;
    GameObject spot;
    float routeLength;

    private void Start()
    {
        truck = FindObjectOfType<RCC_CarControllerV3>().transform;
        // A zero vector is treated as nothing saved, so the scene's own truck position is kept.
        if (Prefs.LastPosition != Vector3.zero)
        {
            truck.position = Prefs.LastPosition;
            truck.rotation = Prefs.LastRotation;
        }
        if (Prefs.Time != 0)
        {
            FindObjectOfType<TOD_Sky>().Cycle.Ticks = Prefs.Time;
        }
        SetUpgrade();
        GameObject.Find("UI/DashBoard/TruckDamage/Radial").GetComponent<Image>().fillAmount = Prefs.TruckDamage;
        AudioListener.volume = Prefs.Audio;
        Transform controls = GameObject.Find("UI").transform.Find("SettingsPanel/Controls");
        // Controller 0 picks Button, 1 picks Tilt, and any other value picks Steering.
        controls.Find("Controllers/" + (Prefs.Controller == 0 ? "Button" : Prefs.Controller == 1 ? "Tilt" : "Steering")).GetComponent<Toggle>().isOn = true;
        controls.Find("Gear/" + Prefs.Gear).GetComponent<Toggle>().isOn = true;
        controls.Find("Sensitivity/Slider").GetComponent<Slider>().value = Prefs.Sensitivity;
        // This runs after the toggles and slider are set from Prefs. The true argument includes
        // inactive buttons.
        foreach (SettingMenuButtons button in controls.GetComponentsInChildren<SettingMenuButtons>(true))
        {
            button.OnClicked();
        }
        // JobID 0 means there is no active job. JobFunctions.AutoPark resets it to 0.
        if (Prefs.Job.JobID != 0)
        {
            GameObject.Find("UI").transform.Find("SettingsPanel/Navigation").GetComponent<JobList>().SetCurrentJobMenu();
            SpawnTrailer();
            if (Prefs.IsTrailerContacted)
            {
                GameObject.FindWithTag("Trailer").transform.rotation = Prefs.LastTrailerRotation;
                StartCoroutine(Hitch());
            }
            else
            {
                SetNavigation(true, false);
            }
        }
    }

    IEnumerator Hitch()
    {
        // Yielding null defers the connect click and the percent restore to the next frame, after
        // Start has returned.
        yield return null;
        GameObject.Find("UI/DashBoard").GetComponent<DashboardButtons>().OnClick("ConnectTrailer");
        // If parsing fails, for example on the empty string FinishJob saves, TryParse sets
        // _navYuzde to 0.
        float.TryParse(Prefs.NavPercentage, out _navYuzde);
    }

    private void Update()
    {
        if (!target)
        {
            return;
        }
        Transform arrow = truck.Find("Arrow");
        arrow.LookAt(new Vector3(target.position.x, arrow.position.y, target.position.z));
        // spot exists only after SetNavigation(…, true), so this branch is the delivery leg.
        if (spot)
        {
            // Percent done = 100 - distance/routeLength*100, clamped to 0..100. For example, 125
            // left of a 500 route gives 75. Anything farther than routeLength gives 0.
            _navYuzde = Mathf.Clamp(100f - Vector3.Distance(truck.position, target.position) / routeLength * 100f, 0f, 100f);
        }
        else
        {
            // The connect button shows only while the two ConnectPoints are less than 3 units
            // apart.
            bool near = Vector3.Distance(truck.Find("Static/ConnectPoint").position, target.Find("Static/ConnectPoint").position) < 3f;
            GameObject.Find("UI").transform.Find("Controls/ConnectTrailer").gameObject.SetActive(near);
        }
    }

    public void SpawnTrailer()
    {
        Transform spawn = GameObject.Find("Areas/SpawnPoints/" + Prefs.Job.From + "/TrailerSpawn").transform;
        GameObject trailer = Instantiate(Resources.Load("Trailers/" + Prefs.Job.Name)) as GameObject;
        trailer.transform.position = spawn.position;
        trailer.transform.rotation = spawn.rotation;
    }

    /// <summary>
    /// If both flags are true, the delivery area wins because it is assigned last.
    /// </summary>
    public void SetNavigation(bool toTrailer, bool toDeliver)
    {
        if (toTrailer)
        {
            target = GameObject.FindWithTag("Trailer").transform;
        }
        if (toDeliver)
        {
            target = GameObject.Find("Areas/DeliverAreas/" + Prefs.Job.To).transform;
            // The park spot is parented to the delivery area and matched to its position and
            // rotation.
            spot = Instantiate(parkSpot, target);
            spot.transform.position = target.position;
            spot.transform.rotation = target.rotation;
            // routeLength is the straight-line distance from the trailer spawn to the delivery
            // area. It is the baseline for the percent in Update.
            routeLength = Vector3.Distance(GameObject.Find("Areas/SpawnPoints/" + Prefs.Job.From + "/TrailerSpawn").transform.position, target.position);
        }
        GameObject.Find("Truck/Arrow").SetActive(true);
    }

    public void FinishJob()
    {
        // Clearing target makes Update return early from the next frame on.
        target = null;
        Destroy(spot);
        _navYuzde = 0;
        Prefs.NavPercentage = string.Empty;
        GameObject.Find("Truck/Arrow").SetActive(false);
        GameObject.Find("UI").transform.Find("Autopark").gameObject.SetActive(false);
        GameObject.Find("UI").transform.Find("Controls/ConnectTrailer").gameObject.SetActive(false);
    }

    public void SaveGame()
    {
        Transform t = FindObjectOfType<RCC_CarControllerV3>().transform;
        Prefs.LastPosition = t.position;
        Prefs.LastRotation = t.rotation;
        // Without a trailer, the previously saved trailer rotation is left unchanged.
        if (GameObject.FindWithTag("Trailer"))
        {
            Prefs.LastTrailerRotation = GameObject.FindWithTag("Trailer").transform.rotation;
        }
        Prefs.Time = FindObjectOfType<TOD_Sky>().Cycle.Ticks;
        Prefs.NavPercentage = _navYuzde.ToString();
    }

    public void SetUpgrade()
    {
        Transform t = FindObjectOfType<RCC_CarControllerV3>().transform;
        // "Grey" or an empty color falls back to the Deafault folder material for the current
        // truck.
        string color = Prefs.TruckTopColor != "Grey" && Prefs.TruckTopColor != string.Empty ? Prefs.TruckTopColor : "Deafault/" + Prefs.CurrentTruck;
        t.Find("truckNew").GetComponent<MeshRenderer>().material = Resources.Load<Material>("Truck/Colors/Materials/" + color);
        foreach (string type in new string[] { "Middle", "Bottom", "Top" })
        {
            // Top items sit under Chassis/Head/Upgrade/Top. Middle and Bottom sit under
            // Chassis/Upgrade.
            Transform parent = t.Find("Chassis/" + (type == "Top" ? "Head/" : string.Empty) + "Upgrade/" + type);
            // Old items are destroyed first so that calling this again replaces them. Unity
            // finishes the destruction at the end of the frame.
            foreach (Transform child in parent)
            {
                Destroy(child.gameObject);
            }
            int item = type == "Top" ? Prefs.TruckTopItem : (type == "Middle" ? Prefs.TruckMiddleItem : Prefs.TruckBottomItem);
            // Item 0 means nothing is fitted in that slot.
            if (item == 0)
            {
                continue;
            }
            GameObject go = Instantiate(Resources.Load("Truck/Upgrade/" + type + "/" + item), parent) as GameObject;
            foreach (Custom.UpgradePos p in type == "Top" ? Custom.TopItemsPos : (type == "Middle" ? Custom.MiddleItemsPos : Custom.BottomItemsPos))
            {
                // Every entry that matches the truck and item is applied, so the last match wins.
                // With no match, the prefab keeps its own transform.
                if (p.truck == Prefs.CurrentTruck && p.item == item)
                {
                    go.transform.localPosition = p.pos;
                    go.transform.localRotation = Quaternion.Euler(p.rot);
                    go.transform.localScale = p.scale;
                }
            }
        }
    }

    public void StartEngine()
    {
        GameObject.Find("UI/OtherButtons/StartEngine").GetComponent<Image>().color = FindObjectOfType<RCC_CarControllerV3>().engineRunning ? Color.green : Color.white;
    }
}
