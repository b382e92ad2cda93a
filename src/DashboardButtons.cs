/*
 * Runs the dashboard buttons of the player's truck: a single string-keyed OnClick handles cameras,
 * lights, indicators, wipers, gears, cruise control, engine, trailer coupling, fuel and repair
 * dialogs, and quitting. SetButtons caches the truck controller, its stick sound and indicator
 * objects, and the coupled trailer's indicators. Start calls it before any click is handled, and
 * ConnectTrailer calls it again after coupling. SignalClick, the LightBlinking coroutine and
 * Signal share the signal, signalTime and blinking fields. Cruise control keeps ccSpeed and the
 * self-restarting CheckCC coroutine, which CancelCC stops, and the fuel and wreck dialogs wire
 * their Pay buttons to GasService and RepairService.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class DashboardButtons : MonoBehaviour
{
    public GameObject NoMoneyInRepair;
    public GameObject qianjin;
    public GameObject houtui;
    public Transform NewCarWindow;
    public Transform OldCarWindow;
    private int CameraIndex = 1;
    private RCC_CarControllerV3 carController;
    /// <summary>
    /// Coupled trailer root, set by SetButtons only when a "Trailer"-tagged object exists and
    /// Prefs.IsTrailerContacted is true, otherwise null; the gear cases skip the trailer's reverse
    /// lights when it is null.
    /// </summary>
    private GameObject trailer;
    public Image Headlights;
    public Image leftIndicator;
    public Image rightIndicator;
    public Image leftIndicatorButton;
    public Image rightIndicatorButton;
    public Image hazardButton;
    public Image wiperButton;
    private GameObject truckLeftIndicator;
    private GameObject truckRightIndicator;
    /// <summary>
    /// Null when no trailer is coupled, so every use is guarded by a null check.
    /// </summary>
    private GameObject trailerLeftIndicator;
    private GameObject trailerRightIndicator;       
    /// <summary>
    /// True while the Gear button has the truck in reverse; each press flips it.
    /// </summary>
    private bool gearReverse;
    private int currentCam = 1;
    private AudioSource stick;
    private WeatherTs wt;
    /// <summary>
    /// Wiper step 0, 1 or 2, written straight into wt.wiperSpeed.
    /// </summary>
    private int wipers;
    /// <summary>
    /// Whether the extra Wiper, Hazard and StartEngine buttons are shown.
    /// </summary>
    private bool otherButtons;
    /// <summary>
    /// Stops StartStop from starting an engine that is off; GasService and RepairService clear it.
    /// </summary>
    [HideInInspector] public bool isWreckOrFuelOut;
    /// <summary>
    /// Speed captured when cruise control engages; CheckCC steers back toward it.
    /// </summary>
    private float ccSpeed;
    /// <summary>
    /// Cached waits reused by the coroutines: half a second for blinker ticks and the
    /// cruise-control flash, three seconds between CheckCC passes.
    /// </summary>
    private WaitForSeconds shortWait = new WaitForSeconds(0.5f);
    private WaitForSeconds longWait = new WaitForSeconds(3f);
    
    
    /// <summary>
    /// Active indicator mode: "" for none, or "left", "right" or "hazard".
    /// </summary>
    private string signal = string.Empty;
    /// <summary>
    /// Half-second blink ticks since the last SignalClick; left and right switch off after 10.
    /// </summary>
    private int signalTime;
    /// <summary>
    /// True while a LightBlinking loop is running; SignalClick reads it to avoid starting a second
    /// loop.
    /// </summary>
    private bool blinking;    
    
    private void Start()
    {
        // Weather component that receives the wiper speed; it must exist before the first Wiper
        // press.
        wt = GameObject.Find("Assets/Weather").GetComponent<WeatherTs>();
        SetButtons();
    }

    /// <summary>
    /// Caches everything tied to the current truck and trailer. The cached objects go stale if
    /// either one is swapped, so this must run again after that.
    /// </summary>
    public void SetButtons()
    {
        carController = FindObjectOfType<RCC_CarControllerV3>();
        stick = carController.transform.Find("Sounds/Stick").GetComponent<AudioSource>();
        truckLeftIndicator = carController.transform.Find("Chassis/Lights/IndicatorLeft").gameObject;
        truckRightIndicator = carController.transform.Find("Chassis/Lights/IndicatorRight").gameObject;
        // A trailer in the scene that is not coupled is treated as absent, so its lights are never
        // driven.
        if (GameObject.FindWithTag("Trailer") && Prefs.IsTrailerContacted)
        {
            trailer = GameObject.FindWithTag("Trailer");
            trailerLeftIndicator = trailer.transform.Find("Chassis/Lights/IndicatorLeft").gameObject;
            trailerRightIndicator = trailer.transform.Find("Chassis/Lights/IndicatorRight").gameObject;
        }
        else
        {
            trailer = null;
            trailerLeftIndicator = null;
            trailerRightIndicator = null;
        }
        // A saved camera mode of 0 is shown as the last of three modes, so 0 reads "3/3" and 2
        // reads "2/3".
        GameObject.Find("UI/DashBoard/Change Camera Button/Text").GetComponent<Text>().text = (Prefs.Camera != 0 ? Prefs.Camera : 3) + "/3";
    }

    /// <summary>
    /// Single entry point for UI buttons; the string must match one case exactly, and unknown
    /// strings do nothing.
    /// </summary>
    public void OnClick(string button)
    {
        switch (button)
        {
            case "Camera":
                stick.Play();
                if (FindObjectOfType<VehicleCameraController>())
                {
                    VehicleCameraController c = FindObjectOfType<VehicleCameraController>();
                    c.NextCameraMode();
                    currentCam++;
                    if(currentCam > c.m_cameraModes.Length)
                    {
                        currentCam = 1;
                    }
                    // Mode 0 is labelled with the mode count, matching SetButtons, so with three
                    // modes the label cycles 1/3, 2/3, 3/3.
                    Prefs.Camera = (int)c.mode;
                    GameObject.Find("UI/DashBoard/Change Camera Button/Text").GetComponent<Text>().text = (c.mode != 0 ? (int)c.mode : c.m_cameraModes.Length) + "/" + c.m_cameraModes.Length;
                }
                break;

            case "Headlight":
                // Lights cycle off, then low beam, then high beam, then off, and only while the
                // player can drive a non-AI truck.
                if (carController.canControl && !carController.AIController)
                {
                    GameObject player = carController.transform.Find("Chassis/Lights").gameObject;
                    // This local holds the trailer's Lights node, not the trailer field, and stays
                    // null unless a coupled trailer exists.
                    GameObject trailer = null;
                    if (GameObject.FindWithTag("Trailer") && Prefs.IsTrailerContacted)
                    {
                        trailer = GameObject.FindWithTag("Trailer").transform.Find("Chassis/Lights").gameObject;
                    }
                    // Low on and high off: step up to high beam by enabling the two extra light
                    // points.
                    if (!carController.highBeamHeadLightsOn && carController.lowBeamHeadLightsOn)//这里是灯光远慢的按钮
                    {
                        carController.highBeamHeadLightsOn = true;
                        carController.lowBeamHeadLightsOn = true;
                        player.transform.Find("HeadLight/Head1/LightPoint1").gameObject.SetActive(true);
                        player.transform.Find("HeadLight/Head2/LightPoint2").gameObject.SetActive(true);
                        Debug.Log(23);
                    }
                    else
                    {

                        // Fully off: switch on headlights, brake lights (on the trailer too) and
                        // any light on the roof upgrade, and mark the button green.
                        if (!carController.lowBeamHeadLightsOn)//这里是灯光开启的按钮
                        {

                            player.transform.Find("HeadLight").gameObject.SetActive(true);
                            player.transform.Find("Brake").gameObject.SetActive(true);
                            if (trailer)
                            {
                                trailer.transform.Find("Brake").gameObject.SetActive(true);
                            }
                            carController.lowBeamHeadLightsOn = true;
                            Headlights.color = Color.green;
                            // The roof upgrade light is touched only if the Top slot has a child
                            // with a "Light" node.
                            if (carController.transform.Find("Chassis/Head/Upgrade/Top").childCount > 0 && carController.transform.Find("Chassis/Head/Upgrade/Top").GetChild(0).Find("Light"))
                            {
                                carController.transform.Find("Chassis/Head/Upgrade/Top").GetChild(0).Find("Light").gameObject.SetActive(true);
                                Debug.Log(2);
                            }
                        }
                        // Both beams on: turn everything off. Low beam is still on at this point,
                        // so the branch above never runs on the same press.
                        if (carController.highBeamHeadLightsOn)//这里是灯光关闭的按钮
                        {
                            player.transform.Find("HeadLight/Head1/LightPoint1").gameObject.SetActive(false);
                            player.transform.Find("HeadLight/Head2/LightPoint2").gameObject.SetActive(false);
                            player.transform.Find("HeadLight").gameObject.SetActive(false);
                            player.transform.Find("Brake").gameObject.SetActive(false);
                            if (trailer)
                            {
                                trailer.transform.Find("Brake").gameObject.SetActive(false);
                            }
                            carController.lowBeamHeadLightsOn = false;
                            carController.highBeamHeadLightsOn = false;
                            Headlights.color = Color.white;
                            if (carController.transform.Find("Chassis/Head/Upgrade/Top").childCount > 0 && carController.transform.Find("Chassis/Head/Upgrade/Top").GetChild(0).Find("Light"))
                            {
                                carController.transform.Find("Chassis/Head/Upgrade/Top").GetChild(0).Find("Light").gameObject.SetActive(false);
                            }
                        }
                    }
                }
                break;

            case "LeftIndicator":
                stick.Play();
                SignalClick("left");
                break;

            case "RightIndicator":
                stick.Play();
                SignalClick("right");
                break;

            case "HazardLights":
                stick.Play();
                SignalClick("hazard");
                break;

            case "Wiper":
                stick.Play();
                // Presses go 1, 2, then 3 wraps to 0, so the button is green at speeds 1 and 2 and
                // white at 0.
                wipers++;
                wiperButton.color = new Color32(102, 255, 41, 200);
                if (wipers == 3)
                {
                    wiperButton.color = new Color32(255, 255, 255, 200);
                    wipers = 0;
                }
                wt.wiperSpeed = wipers;
                break;

            case "OtherButtons":
                // Showing uses transform.Find under UI/OtherButtons because GameObject.Find does
                // not return inactive objects; hiding can use full paths since the buttons are
                // active then.
                if (!otherButtons)
                {
                    otherButtons = true;
                    GameObject.Find("UI/OtherButtons").transform.Find("Wiper").gameObject.SetActive(true);
                    GameObject.Find("UI/OtherButtons").transform.Find("Hazard").gameObject.SetActive(true);
                    GameObject.Find("UI/OtherButtons").transform.Find("StartEngine").gameObject.SetActive(true);
                }
                else
                {
                    otherButtons = false;
                    GameObject.Find("UI/OtherButtons/Wiper").gameObject.SetActive(false);
                    GameObject.Find("UI/OtherButtons/Hazard").gameObject.SetActive(false);
                    GameObject.Find("UI/OtherButtons/StartEngine").gameObject.SetActive(false);
                }
                break;

            case "StartStop":

                bool start = true;

                // The only refused case is an engine that is off while the truck is wrecked or out
                // of fuel; a running engine can always be switched.
                if(!carController.engineRunning && isWreckOrFuelOut)
                {
                    start = false;
                }

                if (start)
                {
                    carController.KillOrStartEngine(false);
                }
                break;

            case "Gear":
                stick.Play();
                if (!carController.AIController && carController.canControl)
                {
                    // Gear toggles between reverse (-1) and gear 0. Any running ChangingGear
                    // coroutine is stopped first so two shifts never run together.
                    gearReverse = !gearReverse;
                    carController.semiAutomaticGear = true;
                    if (gearReverse)
                    {
                        GameObject.Find("UI/Controls/Gear/img").GetComponent<RectTransform>().localPosition = new Vector3(1.5f, -40.2f, 0);
                        carController.transform.Find("Sounds/Reverse").gameObject.SetActive(true);
                        carController.transform.Find("Sounds/Reverse").GetComponent<AudioSource>().Play();
                        carController.StopCoroutine("ChangingGear");
                        carController.StartCoroutine("ChangingGear", -1);
                        carController.transform.Find("Chassis/Lights/Reverse").gameObject.SetActive(true);

                        if(trailer != null)
                        {
                            trailer.transform.Find("Chassis/Lights/Reverse").gameObject.SetActive(true);                           
                        }
                    }
                    else
                    {
                        GameObject.Find("UI/Controls/Gear/img").GetComponent<RectTransform>().localPosition = new Vector3(1.5f, 45, 0);
                        carController.transform.Find("Sounds/Reverse").gameObject.SetActive(false);
                        carController.transform.Find("Sounds/Reverse").GetComponent<AudioSource>().Stop();
                        carController.StopCoroutine("ChangingGear");
                        carController.StartCoroutine("ChangingGear", 0);
                        carController.transform.Find("Chassis/Lights/Reverse").gameObject.SetActive(false);

                        if (trailer != null)
                        {                            
                            trailer.transform.Find("Chassis/Lights/Reverse").gameObject.SetActive(false);
                        }
                    }                    
                }
                break;


            case "GearUp":
                // Ignored while a shift is in progress or already in the top gear, totalGears - 1.
                if (carController.changingGear)
                {
                    return;
                }
                if (carController.currentGear == carController.totalGears - 1)
                {
                    return;
                }
                carController.StopCoroutine("ChangingGear");
                carController.StartCoroutine("ChangingGear", carController.currentGear + 1);
                carController.transform.Find("Sounds/Reverse").gameObject.SetActive(false);
                carController.transform.Find("Sounds/Reverse").GetComponent<AudioSource>().Stop();
                carController.transform.Find("Chassis/Lights/Reverse").gameObject.SetActive(false);

                if (trailer != null)
                {
                    trailer.transform.Find("Chassis/Lights/Reverse").gameObject.SetActive(false);
                }
                break;


            case "GearDown":
                if (carController.changingGear)
                {
                    return;
                }
                // Gear 0 while moving backward is the lowest position, so there is nothing lower
                // to shift into.
                if (carController.currentGear == 0 && carController.direction == -1)
                {
                    return;
                }
                carController.StopCoroutine("ChangingGear");
                carController.StartCoroutine("ChangingGear", carController.currentGear - 1);

                // Gear 0 while moving forward means this step down goes into reverse, so the
                // reverse sound and lights come on.
                if (carController.currentGear == 0 && carController.direction == 1)
                {
                    carController.transform.Find("Sounds/Reverse").gameObject.SetActive(true);
                    carController.transform.Find("Sounds/Reverse").GetComponent<AudioSource>().Play();
                    carController.transform.Find("Chassis/Lights/Reverse").gameObject.SetActive(true);
                    
                    if (trailer != null)
                    {
                        trailer.transform.Find("Chassis/Lights/Reverse").gameObject.SetActive(true);
                    }
                }
                break;

            case "CC":
                GameObject.FindWithTag("Player").GetComponent<Wy_Test>().Onclick();
                // Cruise control engages only above speed 60. Pressing below that, or pressing
                // while it is on, runs CancelCC(true), which flashes the button red.
                if (carController.speed > 60)
                {
                    carController.isCCOn = !carController.isCCOn;
                    if (carController.isCCOn)
                    {
                        ccSpeed = carController.speed;
                        GameObject.Find("UI/Controls/CC/CC").GetComponent<Image>().color = new Color32(102, 255, 41, 200);
                        // Throttle input starts at speed over max speed, for example 80 / 120 ≈
                        // 0.67, and CheckCC then nudges it.
                        GameObject.Find("UI/Controls").GetComponent<RCC_MobileButtons>().ccInput = (carController.speed / carController.maxspeed);
                        // Started by name so that StopCoroutine("CheckCC") in CancelCC can end the
                        // chain.
                        StartCoroutine("CheckCC");
                    }
                    else
                    {
                        CancelCC(true);
                    }
                }
                else
                {
                    CancelCC(true);
                }
                break;

            case "StartEngine":
                carController.KillOrStartEngine(false);
                Camera.main.GetComponent<Init>().StartEngine();                
                break;

            case "ConnectTrailer":
                // Coupling reads the tagged trailer and the truck fresh rather than the cached
                // fields, then rebuilds the caches with SetButtons further down.
                trailer = GameObject.FindWithTag("Trailer");
                GameObject truck = FindObjectOfType<RCC_CarControllerV3>().gameObject;
                GameObject.Find("UI/Controls").transform.Find("ConnectTrailer").gameObject.SetActive(false);
                // Both vehicles' Static children are switched off once coupling begins.
                truck.transform.Find("Static").gameObject.SetActive(false);
                trailer.transform.Find("Static").gameObject.SetActive(false);
                if(GameObject.Find("Truck/Arrow"))
                {
                    GameObject.Find("Truck/Arrow").SetActive(false);
                }
                
                // The truck is given the trailer's rotation while the joint is bound, then
                // restored. The anchor uses only the y and z of the truck's ConnectPoint.
                Quaternion truckRotation = truck.transform.rotation;
                truck.transform.rotation = trailer.transform.rotation;
                trailer.GetComponent<ConfigurableJoint>().connectedBody = truck.GetComponent<Rigidbody>();
                trailer.GetComponent<ConfigurableJoint>().connectedAnchor = new Vector3(0, truck.transform.Find("Static/ConnectPoint").transform.localPosition.y, truck.transform.Find("Static/ConnectPoint").transform.localPosition.z);                
                truck.transform.rotation = truckRotation;
                Vector3 targetConnectPointPos = truck.transform.Find("Static/ConnectPoint").transform.position;
                Vector3 connectLocalPos = trailer.transform.Find("Static/ConnectPoint").localPosition;
                // The trailer is placed so that its own ConnectPoint offset, turned by the
                // trailer's yaw minus 180 and with y made positive, lands at the truck's
                // ConnectPoint.
                trailer.transform.position = targetConnectPointPos + Quaternion.Euler(0, trailer.transform.eulerAngles.y - 180, 0) * new Vector3(0, Mathf.Abs(connectLocalPos.y), connectLocalPos.z);
                
                trailer.GetComponent<Rigidbody>().isKinematic = false;
                Camera.main.GetComponent<Init>().SetNavigation(false, true);
                // The coupled trailer copies the truck's current light and reverse state.
                if (carController.highBeamHeadLightsOn || carController.lowBeamHeadLightsOn)
                {
                    trailer.transform.Find("Chassis/Lights/Brake").gameObject.SetActive(true);
                }
                if(carController.direction != 1)
                {
                    trailer.transform.Find("Chassis/Lights/Reverse").gameObject.SetActive(true);
                }
                // Mark the trailer coupled before SetButtons, which checks this flag to pick up
                // the trailer indicators.
                Prefs.IsTrailerContacted = true;
                trailer.GetComponent<RCC_TruckTrailer>().isTrailerConnected = true;
                SetButtons();
                GameObject.Find("UI/Controls").GetComponent<RCC_MobileButtons>().SetController();                
                GameObject.Find("UI/DashBoard").GetComponent<RCC_DashboardInputs>().SetLabels();
                Camera.main.GetComponent<VehicleCameraController>().mouseOrbit.SetTrailer();

                // Sleeping, zeroing velocity and waking both bodies clears motion left over from
                // the repositioning.
                truck.GetComponent<Rigidbody>().Sleep();
                truck.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
                trailer.GetComponent<Rigidbody>().Sleep();
                trailer.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
                truck.GetComponent<Rigidbody>().WakeUp();
                trailer.GetComponent<Rigidbody>().WakeUp();
                break;

            case "FuelRunOut":
                GameObject.Find("UI").transform.Find("RepairGas").gameObject.SetActive(true);
                // Existing listeners are removed before new ones are added, so opening the dialog
                // repeatedly does not stack several charges per press.
                GameObject.Find("UI/RepairGas/Bg/Pay").GetComponent<Button>().onClick.RemoveAllListeners();
                // Fuel price scales with the missing fraction and is truncated to an int, for
                // example Fuel 0.25 gives 810, shown as Pay 1310 with the 500 service fee.
                int cost = (int)((1 - Prefs.Fuel) * 1080d);
                GameObject.Find("UI/RepairGas/Bg/Watch/Text").GetComponent<Text>().text = "Watch Video";
                GameObject.Find("UI/RepairGas/Bg/Watch/").GetComponent<Button>().interactable = true;
                GameObject.Find("UI/RepairGas/Bg/Pay/Text").GetComponent<Text>().text = "Pay " + TsTools.MoneyStr(cost + 500);
                // The lambda captures this cost, so Pay charges the price that was shown.
                GameObject.Find("UI/RepairGas/Bg/Pay").GetComponent<Button>().onClick.AddListener(delegate { GasService(false, cost); });
                GameObject.Find("UI/RepairGas/Bg/Watch").GetComponent<Button>().onClick.RemoveAllListeners();
                GameObject.Find("UI/RepairGas/Bg/Watch").GetComponent<Button>().onClick.AddListener(() =>
                {
                    RewardedAdsManager rewAd = GameObject.Find("Assets/Ads/RewardedVideo").GetComponent<RewardedAdsManager>();
                    // The type string tells the ad manager which service to grant after the video.
                    rewAd.type = "GasService";
                    rewAd.ShowAd();
                });
                GameObject.Find("UI/RepairGas/Bg/Text").GetComponent<Text>().text = "Call assistance service?\n\n This will cost " + TsTools.MoneyStr(cost) + " fuel and " + TsTools.MoneyStr(500) + " service fee \r\n\r\n Alternatively you can watch an ad video for <color=#008000ff>free</color> fuel";
                break;

            case "Wreck":
                GameObject.Find("UI").transform.Find("RepairGas").gameObject.SetActive(true);
                GameObject.Find("UI/RepairGas/Bg/Pay").GetComponent<Button>().onClick.RemoveAllListeners();
                // Repair price treats TruckDamage 1 as undamaged, for example TruckDamage 0.4
                // gives 300, shown as Pay 800.
                int repairCost = (int)((1 - Prefs.TruckDamage) * 500d);
                GameObject.Find("UI/RepairGas/Bg/Watch/Text").GetComponent<Text>().text = "Watch Video";
                GameObject.Find("UI/RepairGas/Bg/Watch/").GetComponent<Button>().interactable = true;
                GameObject.Find("UI/RepairGas/Bg/Pay/Text").GetComponent<Text>().text = "Pay " + TsTools.MoneyStr(repairCost + 500);
                GameObject.Find("UI/RepairGas/Bg/Pay").GetComponent<Button>().onClick.AddListener(delegate { RepairService(false, repairCost); });
                GameObject.Find("UI/RepairGas/Bg/Watch").GetComponent<Button>().onClick.RemoveAllListeners();
                GameObject.Find("UI/RepairGas/Bg/Watch").GetComponent<Button>().onClick.AddListener(() =>
                {
                    RewardedAdsManager rewAd = GameObject.Find("Assets/Ads/RewardedVideo").GetComponent<RewardedAdsManager>();
                    rewAd.type = "RepairService";
                    rewAd.ShowAd();
                });
                GameObject.Find("UI/RepairGas/Bg/Text").GetComponent<Text>().text = "Call assistance service?\n\n This will cost " + TsTools.MoneyStr(repairCost) + " repair and " + TsTools.MoneyStr(500) + " service fee \r\n\r\n Alternatively you can watch an ad video for <color=#008000ff>free</color> repair";
                break;
            case "Quit":
                // Saves before leaving the scene, and turns off the settings panel ad flag so no
                // ad shows on the way out.
                Camera.main.GetComponent<Init>().SaveGame();
                GameObject.Find("UI/SettingsPanel").GetComponent<OnSettingsEnable>().showAd = false;
                SceneManager.LoadScene("Welcome");
                break;
        }
    }

    /// <summary>
    /// Refuels for cost plus the 500 fee. With isRewarded true no money is checked or taken; with
    /// too little money only the NoMoneyInRepair popup appears and nothing else changes.
    /// </summary>
    public void GasService(bool isRewarded, int cost)
    {
        if (!isRewarded)
        {
            if (Prefs.Money >= cost + 500)
            {
                Prefs.Money -= cost + 500;
                Prefs.MoneySpent += cost + 500;
            }
            else
            {
                NoMoneyInRepair.SetActive(true);
                return;
            }
        }

        // The engine is started only if it is off, and isRewarded is passed through to
        // KillOrStartEngine.
        if (!carController.engineRunning)
        {
            carController.KillOrStartEngine(isRewarded);
        }

        GameObject.Find("UI/DashBoard/Fuel/Radial").GetComponent<Image>().fillAmount = 1;
        GameObject.Find("UI").transform.Find("RepairGas").gameObject.SetActive(false);
        // Fuel 1 is a full tank, matching the full radial gauge set above.
        Prefs.Fuel = 1f;
        GameObject.Find("UI/DashBoard/Fuel/FuelRunOut").gameObject.SetActive(false);
        isWreckOrFuelOut = false;
    }

    /// <summary>
    /// Same flow as GasService for damage, but money is checked first and taken only after the
    /// repair is applied.
    /// </summary>
    public void RepairService(bool isRewarded, int cost)
    {
        if (!isRewarded && Prefs.Money < cost + 500)
        {
            NoMoneyInRepair.SetActive(true);
            return;
        }

        if (!carController.engineRunning)
        {
            carController.KillOrStartEngine(isRewarded);
        }

        GameObject.Find("UI/DashBoard/TruckDamage/Radial").GetComponent<Image>().fillAmount = 1;
        GameObject.Find("UI").transform.Find("RepairGas").gameObject.SetActive(false);
        Prefs.TruckDamage = 1f;
        if (!isRewarded)
        {
            Prefs.Money -= cost + 500;
            Prefs.MoneySpent += cost + 500;
        }
        GameObject.Find("UI/DashBoard/TruckDamage/Wreck").gameObject.SetActive(false);
        isWreckOrFuelOut = false;
    }

    /// <summary>
    /// Turns cruise control off with a red flash that _CancelCC resets to white after half a
    /// second. warn forces the flash even when cruise control was already off.
    /// </summary>
    public void CancelCC(bool warn)
    {
        if (carController.isCCOn || warn)
        {
            carController.isCCOn = false;
            GameObject.Find("UI/Controls/CC/CC").GetComponent<Image>().color = new Color32(255, 0, 0, 200);
            StartCoroutine(_CancelCC());
            // Stops every CheckCC instance started by name on this component, which ends the
            // self-restart chain.
            StopCoroutine("CheckCC");
        }
    }

    private IEnumerator _CancelCC()
    {
        yield return shortWait;
        GameObject.Find("UI/Controls/CC/CC").GetComponent<Image>().color = new Color32(255, 255, 255, 200);
        carController.isCCOn = false;
    }

    /// <summary>
    /// Runs once, waits three seconds, then starts a new copy of itself, so checks repeat every 3 s
    /// until stopped by name.
    /// </summary>
    private IEnumerator CheckCC()
    {
        // Within 3 of ccSpeed nothing changes; beyond it the throttle moves by 0.03 toward the
        // target. For example, ccSpeed 80 and speed 84 lower ccInput by 0.03.
        if (carController.speed > ccSpeed + 3)
        {
            GameObject.Find("UI/Controls").GetComponent<RCC_MobileButtons>().ccInput = GameObject.Find("UI/Controls").GetComponent<RCC_MobileButtons>().ccInput - 0.03f;

        }

        if (carController.speed < ccSpeed - 3)
        {
            GameObject.Find("UI/Controls").GetComponent<RCC_MobileButtons>().ccInput = GameObject.Find("UI/Controls").GetComponent<RCC_MobileButtons>().ccInput + 0.03f;

        }

        // More than 10 away overrides the nudge and resets the throttle to speed / maxspeed. For
        // example, speed 92 with ccSpeed 80 lands here after the nudge above.
        if (carController.speed > ccSpeed + 10 || carController.speed < ccSpeed - 10)
        {
            GameObject.Find("UI/Controls").GetComponent<RCC_MobileButtons>().ccInput = (carController.speed / carController.maxspeed);
        }


        yield return longWait;
        StartCoroutine("CheckCC");
    }

    /// <summary>
    /// Handles left, right and hazard presses. All lamps and buttons are cleared first; pressing
    /// the active mode again turns it off, and any other mode takes over.
    /// </summary>
    public void SignalClick(string direction)
    {
        signalTime = 0;
        leftIndicator.color = Color.white;
        rightIndicator.color = Color.white;
        truckLeftIndicator.SetActive(false);
        truckRightIndicator.SetActive(false);
        if(trailerLeftIndicator)
        {
            trailerLeftIndicator.SetActive(false);
            trailerRightIndicator.SetActive(false);
        }
        leftIndicatorButton.color = new Color32(255, 255, 255, 200);
        rightIndicatorButton.color = new Color32(255, 255, 255, 200);
        hazardButton.color = new Color32(255, 255, 255, 200);
        if (signal == direction)
        {
            signal = "";
            blinking = false;
        }
        else
        {
            if (direction == "left")
            {
                leftIndicatorButton.color = new Color32(102, 255, 41, 200);
            }
            else if (direction == "right")
            {
                rightIndicatorButton.color = new Color32(102, 255, 41, 200);
            }
            else if (direction == "hazard")
            {
                hazardButton.color = new Color32(102, 255, 41, 200);
            }
            signal = direction;
            // A running loop reads the signal field on every tick, so switching direction reuses
            // it instead of starting a second loop.
            if (!blinking)
                StartCoroutine("LightBlinking", 0.5f);
        }
        // When the loop has just started, its first pass runs before StartCoroutine returns and
        // sets blinking, so the blinker sound plays here.
        if (blinking)
        {
            carController.transform.Find("Sounds/Blinker").gameObject.SetActive(true);
            carController.transform.Find("Sounds/Blinker").GetComponent<AudioSource>().Play();
        }
        else
        {
            // Stopping by name also ends the loop when this call comes from inside LightBlinking.
            StopCoroutine("LightBlinking");
            carController.transform.Find("Sounds/Blinker").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Alternates lamps and blinker sound every half second. Left and right cancel themselves after
    /// 10 ticks (about 5 s) by pressing the same signal again through SignalClick; hazard runs
    /// until pressed again.
    /// </summary>
    IEnumerator LightBlinking(float blinkingTiming)
    {
        bool isOn = true;
        blinking = true;
        while (blinking)
        {
            if (isOn)
            {
                carController.transform.Find("Sounds/Blinker").GetComponent<AudioSource>().Play();
            }
            else
            {
                carController.transform.Find("Sounds/Blinker").GetComponent<AudioSource>().Stop();
            }
            Signal(signal, isOn);
            isOn = !isOn;
            signalTime++;
            // SignalClick stops this coroutine, and clearing blinking covers the case where the
            // loop resumes anyway.
            if (signal != "hazard" && signalTime >= 10)
            {
                SignalClick(signal);
                blinking = false;
            }
            yield return shortWait;
        }
    }

    /// <summary>
    /// Lights or darkens the lamps for the current mode on the dashboard, the truck and any coupled
    /// trailer. The lamp choice comes from the shared signal field.
    /// </summary>
    void Signal(string direction, bool isOn)
    {
        if (isOn)
        {
            if (signal == "left")
            {
                leftIndicator.color = Color.green;
                truckLeftIndicator.SetActive(true);
                if (trailerLeftIndicator)
                {
                    trailerLeftIndicator.SetActive(true);
                }
            }
            else if (signal == "right")
            {
                rightIndicator.color = Color.green;
                truckRightIndicator.SetActive(true);
                if (trailerRightIndicator)
                {
                    trailerRightIndicator.SetActive(true);
                }
            }
            else if (signal == "hazard")
            {
                // Hazard drives both sides together, so the left and right lamps blink in step.
                rightIndicator.color = Color.green;
                truckRightIndicator.SetActive(true);
                if (trailerRightIndicator)
                {
                    trailerRightIndicator.SetActive(true);
                }
                leftIndicator.color = Color.green;
                truckLeftIndicator.SetActive(true);
                if (trailerLeftIndicator)
                {
                    trailerLeftIndicator.SetActive(true);
                }
            }
        }
        else
        {
            if (signal == "left")
            {
                leftIndicator.color = Color.white;
                truckLeftIndicator.SetActive(false);
                if (trailerLeftIndicator)
                {
                    trailerLeftIndicator.SetActive(false);
                }
            }
            else if (signal == "right")
            {
                rightIndicator.color = Color.white;
                truckRightIndicator.SetActive(false);
                if (trailerRightIndicator)
                {
                    trailerRightIndicator.SetActive(false);
                }
            }
            else if (signal == "hazard")
            {
                leftIndicator.color = Color.white;
                truckLeftIndicator.SetActive(false);
                if (trailerLeftIndicator)
                {
                    trailerLeftIndicator.SetActive(false);
                }
                rightIndicator.color = Color.white;
                truckRightIndicator.SetActive(false);
                if (trailerRightIndicator)
                {
                    trailerRightIndicator.SetActive(false);
                }
            }
        }
    }
}
