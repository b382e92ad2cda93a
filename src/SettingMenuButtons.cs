/*
 * Applies one settings control when its UI event calls OnClicked. The Button string picks which
 * one, and the slider or toggle value is pushed into the live game objects and saved in Prefs.
 */
using UnityEngine;
using UnityEngine.UI;
using static Custom;

public class SettingMenuButtons : MonoBehaviour
{
    public string Button;
    /// <summary>
    /// When false, OnClicked does nothing, so values can change without being applied or saved.
    /// </summary>
    public bool triggerChange = true;
    public void OnClicked()
    {
        if (!triggerChange)
            return;
        switch (Button)
        {
            case "Sound":
                {
                    AudioListener.volume = GetComponent<Slider>().value;
                    Prefs.Audio = GetComponent<Slider>().value;
                    break;
                }
            case "ControllerButton":
                {
                    // Acts only while the toggle is on, so a toggle being switched off changes
                    // nothing.
                    if (GetComponent<Toggle>().isOn)
                    {
                        GameObject.Find("UI/Controls").GetComponent<RCC_MobileButtons>().ChangeController(RCC_MobileButtons.MobileController.BUTTON);
                        // Saved controller codes are BUTTON 0, TILT 1 and STEER 2, which is not
                        // the order of the cases.
                        Prefs.Controller = 0;
                    }
                    break;
                }
            case "ControllerSteer":
                {
                    if (GetComponent<Toggle>().isOn)
                    {
                        GameObject.Find("UI/Controls").GetComponent<RCC_MobileButtons>().ChangeController(RCC_MobileButtons.MobileController.STEER);
                        Prefs.Controller = 2;
                    }
                    break;
                }
            case "ControllerTilt":
                {
                    if (GetComponent<Toggle>().isOn)
                    {
                        GameObject.Find("UI/Controls").GetComponent<RCC_MobileButtons>().ChangeController(RCC_MobileButtons.MobileController.TILT);
                        Prefs.Controller = 1;
                    }
                    break;
                }
            case "Sensitivity":
                {
                    GameObject.Find("UI/Controls").GetComponent<RCC_MobileButtons>().sensitivity = GetComponent<Slider>().value;
                    Prefs.Sensitivity = GetComponent<Slider>().value;
                    // The steering wheel is told to reapply its settings after the new sensitivity
                    // is set.
                    GameObject.Find("UI/Controls").transform.Find("SteeeringWheel/Steering Wheel").GetComponent<SteeringWheel>().SetChanges();
                    break;
                }
            case "GearAutomatic":
                {
                    if (GetComponent<Toggle>().isOn)
                    {
                        // Auto shows the Gear control and hides ManualGear; Manual below does the
                        // reverse.
                        Prefs.Gear = "Auto";
                        FindObjectOfType<RCC_CarControllerV3>().automaticGear = true;
                        GameObject.Find("UI/Controls").transform.Find("Gear").gameObject.SetActive(true);
                        GameObject.Find("UI/Controls").transform.Find("ManualGear").gameObject.SetActive(false);
                    }
                    break;
                }
            case "GearManual":
                {
                    if (GetComponent<Toggle>().isOn)
                    {
                        Prefs.Gear = "Manual";
                        FindObjectOfType<RCC_CarControllerV3>().automaticGear = false;
                        GameObject.Find("UI/Controls").transform.Find("Gear").gameObject.SetActive(false);
                        GameObject.Find("UI/Controls").transform.Find("ManualGear").gameObject.SetActive(true);
                    }
                    break;
                }
            case "Time":
                {
                    // Each activation advances the sky cycle by one hour; unlike the other cases,
                    // nothing is saved to Prefs.
                    GameObject.Find("Assets/Sky Dome").GetComponent<TOD_Sky>().Cycle.Hour += 1;
                    break;
                }
        }
    }
}
