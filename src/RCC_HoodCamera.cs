/*
 * Turns the Rigidbody's interpolation off for one physics step and then back on, at start and
 * whenever FixShake is called; an object with no Rigidbody is left alone.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("BoneCracker Games/Realistic Car Controller/Camera/Hood Camera")]
public class RCC_HoodCamera : MonoBehaviour
{
    void Start()
    {
        StartCoroutine("FixShakeDelayed");
    }

    public void FixShake()
    {

        StartCoroutine("FixShakeDelayed");

    }

    IEnumerator FixShakeDelayed()
    {
        if (!GetComponent<Rigidbody>())
            yield break;

        // Each change waits for a fixed step, so physics runs once without interpolation; calling
        // FixShake during the wait starts a second run alongside.
        yield return new WaitForFixedUpdate();
        GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.None;
        yield return new WaitForFixedUpdate();
        GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;

    }


}
