/*
 * Enabled hides this object and its OtherButtons sibling. Disabled shows both again and restores
 * normal time scale and the RCC physics step.
 */
using UnityEngine;

public class MenuEnable : MonoBehaviour
{
    public void Enabled()
    {
        transform.parent.Find("OtherButtons").gameObject.SetActive(false);
        gameObject.SetActive(false);
    }

    public void Disabled()
    {
        transform.parent.Find("OtherButtons").gameObject.SetActive(true);
        gameObject.SetActive(true);
        Time.timeScale = 1;
        Time.fixedDeltaTime = RCC_Settings.instance.fixedTimeStep;
    }
}
