/*
 * Swings every child of the car's Chassis/Head/Wipers transform back and forth about its local z
 * axis, at a rate scaled by wiperSpeed.
 */
using UnityEngine;

public class WeatherTs : MonoBehaviour
{
    public int wiperSpeed;
    public float wiperAngle = 90f;
    public float sweepSpeed = 90f;
    private float sweep;
    private Transform wipers;

    private void Start()
    {
        wipers = FindObjectOfType<RCC_CarControllerV3>().transform.Find("Chassis/Head/Wipers");
    }

    private void Update()
    {
        // A speed of 0 resets sweep to 0, which parks the wipers at angle 0.
        sweep = wiperSpeed == 0 ? 0f : sweep + Time.deltaTime * sweepSpeed * wiperSpeed;
        foreach (Transform wiper in wipers)
        {
            wiper.localEulerAngles = new Vector3(0f, 0f, Mathf.PingPong(sweep, wiperAngle));
        }
    }
}
