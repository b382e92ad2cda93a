/*
 * Turns a steering-wheel graphic from horizontal input and yaws the car directly. This happens
 * only in the STEER mobile mode while the car can be controlled. SetChanges rereads
 * Prefs.Sensitivity.
 */
using UnityEngine;

public class SteeringWheel : MonoBehaviour
{
    public float maximumSteeringAngle = 200f;
    public float turnSpeed = 40f;
    private float sensitivity = 0.5f;
    private RCC_MobileButtons controls;
    private RCC_CarControllerV3 carController;

    private void Start()
    {
        controls = GameObject.Find("UI/Controls").GetComponent<RCC_MobileButtons>();
        carController = FindObjectOfType<RCC_CarControllerV3>();
        SetChanges();
    }

    public void SetChanges()
    {
        sensitivity = 0.5f + Prefs.Sensitivity;
    }

    private void Update()
    {
        if (controls.mobileController != RCC_MobileButtons.MobileController.STEER || !carController.canControl)
        {
            return;
        }
        // The sensitivity is 0.5 plus the saved value. Input 1 with sensitivity 1.5 is clamped to
        // 1.
        float steer = Mathf.Clamp(Input.GetAxis("Horizontal") * sensitivity, -1f, 1f);
        transform.localEulerAngles = new Vector3(0f, 0f, -steer * maximumSteeringAngle);
        // Yaw scales with speed/maxspeed. Steer 1 at half max speed and turnSpeed 40 turns 20
        // degrees per second, and a stopped car doesn't turn.
        carController.transform.Rotate(0f, steer * turnSpeed * carController.speed / carController.maxspeed * Time.deltaTime, 0f);
    }
}
