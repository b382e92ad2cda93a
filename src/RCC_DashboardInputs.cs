/*
 * Drives a vehicle dashboard from an RCC_CarControllerV3. A coroutine refreshes the speed text,
 * gear label and needles every 0.07 seconds, and on every 70th pass it also updates the clock,
 * fuel and overspeed rescue. Fuel use is summed on each fast pass, taken off the gauge on the slow
 * pass and saved to Prefs.Fuel. Low fuel shows a timed message once, near-empty fuel stops the
 * engine, and a refill runs through a video callback. isInside picks which of the two label sets
 * is written.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

[AddComponentMenu("BoneCracker Games/Realistic Car Controller/UI/Dashboard Inputs")]
public class RCC_DashboardInputs : MonoBehaviour
{
    private RCC_CarControllerV3 currentCarController;


    public GameObject RPMNeedle;
    public GameObject KmhNeedle;

    TOD_Sky sky;



    /// <summary>
    /// True unless the settings choose MPH; decides whether speed is shown as it is or multiplied
    /// by 0.62.
    /// </summary>
    private bool isKmh = true;

    public Text KMHLabel;
    public Text KMHLabelInside;
    public Text SpeedType;
    public Text GearLabel;
    public Text GearLabelInside;
    public Text Hour;
    public Image FuelGuage;

    Transform truckTransform;

    Transform targetTransform;

    private void Start()
    {
        currentCarController = FindObjectOfType<RCC_CarControllerV3>();

        sky = FindObjectOfType<TOD_Sky>();


        if (RCC_Settings.Instance.units != RCC_Settings.Units.KMH)
            SpeedType.text = "MPH";

        if (RCC_Settings.Instance.uiType == RCC_Settings.UIType.None)
        {
            // With no UI type the dashboard hides itself and the display coroutine never starts.
            gameObject.SetActive(false);
            enabled = false;
        }
        else
        {
            if (RCC_Settings.Instance.units == RCC_Settings.Units.MPH)
                isKmh = false;

            // Holds cached speed strings for 0 to 199 so common speeds need no new formatting;
            // GetValues indexes it only for values up to 199.
            _kmhStrings = new string[200 + 1];
            for (int i = 0; i < 200; i++)
                _kmhStrings[i] = i.ToString();

            StartCoroutine(LateDisplay());
            SetLabels();
        }

    }

    public void SetLabels()
    {
        currentCarController = FindObjectOfType<RCC_CarControllerV3>();
        FuelGuage.fillAmount = Prefs.Fuel;
    }

    public bool isInside;

    WaitForSeconds shortWait = new WaitForSeconds(0.07f);


    float RPMNeedleRotation = 0f;
    float KMHNeedleRotation = 0f;

    string[] _kmhStrings;

    private IEnumerator LateDisplay()
    {
        while (true)
        {
            GetValues();
            // tick counts the ticks between the slower clock and fuel updates.
            if (tick == 70)
            {
                GetSlowValues();
                tick = 0;
            }

            // tick is raised after the check. The first slow pass comes on the 71st fast pass and
            // later ones every 70 passes, about 70 × 0.07 = 4.9 seconds apart.
            tick++;
            yield return shortWait;
        }
    }

    public void GetVehicle(RCC_CarControllerV3 rcc)
    {
        // Unity adds "(Clone)" to the names of objects made with Instantiate, so such cars are
        // ignored and the current car is kept.
        if (!rcc.name.Contains("Clone"))
            currentCarController = rcc;
    }

    float totalConsumption = 0;
    int tick = 0;
    bool messageShown = false;
    bool isFuelRunOut = false;

    private void GetValues()
    {
        if(isInside)
        {
            if (isKmh)
            {
                // A speed of 87.6 truncates to index 87 and shows "87"; speeds above 199 are
                // formatted on the spot.
                KMHLabelInside.text = currentCarController.speed <= 199f ? _kmhStrings[(int)currentCarController.speed] : ((int)currentCarController.speed).ToString();
            }
            else
            {
                // Miles per hour are speed × 0.62, so 100 km/h gives 62 and shows "62".
                KMHLabelInside.text = currentCarController.speed * 0.62f <= 199f ? _kmhStrings[(int)(currentCarController.speed * 0.62f)] : ((int)(currentCarController.speed * 0.62f)).ToString();
            }
        }
        else
        {
            if (isKmh)
            {
                KMHLabel.text = currentCarController.speed <= 199f ? _kmhStrings[(int)currentCarController.speed] : ((int)currentCarController.speed).ToString();
            }
            else
            {
                KMHLabel.text = currentCarController.speed * 0.62f <= 199f ? _kmhStrings[(int)(currentCarController.speed * 0.62f)] : ((int)(currentCarController.speed * 0.62f)).ToString();
            }
        }
        if (!currentCarController.changingGear)
        {
            var gearNumber = 0;
            // currentGear + 1 from 1 to 7 maps to the shown numbers 2, 5, 6, 8, 10, 11 and 12, so
            // currentGear 2 gives "D6"; any other gear leaves 0, and a direction other than 1
            // shows "R".
            switch (currentCarController.currentGear + 1)
            {
                case 1:
                    gearNumber = 2; break;
                case 2:
                    gearNumber = 5; break;
                case 3:
                    gearNumber = 6; break;
                case 4:
                    gearNumber = 8; break;
                case 5:
                    gearNumber = 10; break;
                case 6:
                    gearNumber = 11; break;
                case 7:
                    gearNumber = 12; break;
            }
            if(isInside)
            {
                GearLabelInside.text = currentCarController.direction == 1 ? "D" + gearNumber : "R";
            }
            else
            {
                GearLabel.text = currentCarController.direction == 1 ? "D" + gearNumber : "R";
            }
        }
        else
        {
            if (isInside)
            {
                GearLabelInside.text = ("N");
            }
            else
            {
                GearLabel.text = ("N");
            }
        }

        // The needle turns one degree per 70 rpm from a rest angle of 100, so 0 rpm gives z 100
        // and 7000 rpm gives z 0.
        RPMNeedleRotation = currentCarController.engineRPM / 70f;
        RPMNeedle.transform.eulerAngles = new Vector3(RPMNeedle.transform.eulerAngles.x, RPMNeedle.transform.eulerAngles.y, -RPMNeedleRotation + 100f);

        if (KmhNeedle)
        {
            // The needle turns 1.6 degrees per unit of speed from a rest angle of 136, so a speed
            // of 85 gives z 0.
            KMHNeedleRotation = currentCarController.speed * 1.6f;
            KmhNeedle.transform.eulerAngles = new Vector3(KmhNeedle.transform.eulerAngles.x, KmhNeedle.transform.eulerAngles.y, -KMHNeedleRotation + 136f);
        }

        // Consumption builds up every tick and reaches the gauge only in GetSlowValues, which then
        // resets it.
        totalConsumption += currentCarController.currentConsumption * 4;
    }

    public GameObject GetFullOil;

    public void ClickGetFullOilYes()
    {
        // The refill happens only inside the callback given to CytarenSdk.PlayVideo. The gauge is
        // then reloaded from Prefs.Fuel.
        CytarenSdk.PlayVideo(() =>
        {
            // Writes the full value 1 under a key built from the fixed prefix and
            // Prefs.CurrentTruck.
            PlayerPrefs.SetFloat("f33o495959ldsall3" + Prefs.CurrentTruck, 1f);
            FuelGuage.fillAmount = Prefs.Fuel;
            GetFullOil.SetActive(false);

        }
        );
    }

    public void CloseGetFull()
    {
        GetFullOil.SetActive(false);
    }
    private void GetSlowValues()
    {


        // Turns the fractional hour into h:mm: 13.5 gives "13" and 50 hundredths, then 50 × 60 /
        // 100 = 30, shown as "13:30"; 9.25 gives "9:15".
        string hour = ((int)sky.Cycle.Hour).ToString(); //gets the hour out of the double
        double minutesDouble = (int)((sky.Cycle.Hour - Math.Floor(sky.Cycle.Hour)) * 100); //gets the minutes out of the double
        string minutes = ((minutesDouble * 60) / 100).ToString("00");

        Hour.text = hour + ":" + minutes;



        // All consumption summed since the last slow pass is taken off at once and saved, then the
        // sum starts again from zero.
        FuelGuage.fillAmount = FuelGuage.fillAmount - totalConsumption;
        Prefs.Fuel = FuelGuage.fillAmount;
        totalConsumption = 0;

        // messageShown is set in ShowFuelMessage, so the warning appears only the first time the
        // gauge is below 0.3.
        if (!messageShown && FuelGuage.fillAmount < .3)
            ShowFuelMessage();

        if (!isFuelRunOut)
        {
            if (FuelGuage.fillAmount < .01)
            {
                Debug.Log("FuelRunOut");
                FuelRunOut();
            }
        }

        // At speeds above 250 this calls Rescue(true) on the RescueTruck under UI/RescueMenu.
        if(currentCarController.speed > 250)
        {
            GameObject.Find("UI").transform.Find("RescueMenu").GetComponent<RescueTruck>().Rescue(true);
        }
    }


    void FuelRunOut()
    {
        // Hides the low-fuel message, shows the FuelRunOut panel beside the gauge, stops the
        // engine if it is running and sets isWreckOrFuelOut on DashboardButtons.
        GameObject.Find("UI/DashBoard/Fuel/Message").gameObject.SetActive(false);

        FuelGuage.transform.parent.Find("FuelRunOut").gameObject.SetActive(true);


        if (currentCarController.engineRunning)
            currentCarController.KillOrStartEngine(false);

        GetComponent<DashboardButtons>().isWreckOrFuelOut = true;
        
    }

    void ShowFuelMessage()
    {
       // The message is found next to the gauge, given the low-fuel text and shown;
       // _ShowFuelMessage hides it by scene path ten seconds later.
       Transform message = FuelGuage.transform.parent.Find("Message").transform;

        message.Find("Image/Text").GetComponent<Text>().text = "Low fuel!";

        message.gameObject.SetActive(true);

        StartCoroutine(_ShowFuelMessage());

        messageShown = true;
    }


    IEnumerator _ShowFuelMessage()
    {
        yield return new WaitForSeconds(10);


        GameObject.Find("UI/DashBoard/Fuel/Message").gameObject.SetActive(false);
    }
}
