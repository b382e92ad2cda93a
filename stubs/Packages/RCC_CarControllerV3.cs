// Stand-in for the vehicle controller package's RCC_CarControllerV3 (no physics).
using System.Collections;
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float speed;
    public float maxspeed = 130f;
    public bool canControl = true;
    public bool AIController;
    public bool highBeamHeadLightsOn;
    public bool lowBeamHeadLightsOn;
    public bool engineRunning = true;
    public bool semiAutomaticGear;
    public bool automaticGear = true;
    public bool changingGear;
    public int currentGear;
    public int totalGears = 7;
    public int direction = 1;
    public bool isCCOn;
    public float minEngineRPM = 800f;
    public float maxEngineRPM = 7000f;
    public float engineRPM;
    public float currentConsumption;

    /// <summary>
    /// instant is ignored here; engineRunning just flips, with no RCC start-up sequence.
    /// </summary>
    public void KillOrStartEngine(bool instant)
    {
        engineRunning = !engineRunning;
    }

    /// <summary>
    /// speed is never computed in this stub, unlike RCC, which derives it from the car's motion.
    /// </summary>
    private void Update()
    {
        float gearSpeed = maxspeed / totalGears;
        if (automaticGear && !changingGear && direction == 1)
        {
            int gear = Mathf.Clamp((int)(speed / gearSpeed), 0, totalGears - 1);
            if (gear != currentGear)
                StartCoroutine("ChangingGear", gear);
        }

        if (engineRunning)
        {
            float ratio = Mathf.Clamp01(Mathf.Abs(speed) / (gearSpeed * (currentGear + 1)));
            engineRPM = minEngineRPM + (maxEngineRPM - minEngineRPM) * ratio;
            currentConsumption = engineRPM / maxEngineRPM * 0.00001f;
        }
        else
        {
            engineRPM = 0f;
            currentConsumption = 0f;
        }
    }

    public IEnumerator ChangingGear(int gear)
    {
        changingGear = true;
        yield return new WaitForSeconds(0.2f);
        if (gear == -1)
        {
            direction = -1;
            currentGear = 0;
        }
        else
        {
            direction = 1;
            currentGear = gear;
        }
        changingGear = false;
    }
}
