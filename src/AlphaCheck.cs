/*
 * When enabled, makes sure the scene has an AlphaRaycaster by adding one in selective mode to the
 * first Canvas found, if none exists yet; the two public fields are settings this class stores but
 * does not read.
 */
using UnityEngine;
using UnityEngine.Sprites;

[AddComponentMenu("Event/Alpha Check")]
[ExecuteInEditMode]
public class AlphaCheck : MonoBehaviour
{
    [RangeAttribute(0f, 1f), Tooltip("Below that value of alpha this component won't react to raycast.")]
    public float AlphaThreshold = 0.9f;

    [Tooltip("Include material tint color when checking alpha.")]
    public bool IncludeMaterialAlpha = false;

    void OnEnable()
    {
        if (!FindObjectOfType<AlphaRaycaster>())
        {
            var c = FindObjectOfType<Canvas>();
            // With no Canvas in the scene nothing is added, and the check runs again only on the
            // next enable.
            if (!c)
                return;

            var raycaster = c.gameObject.AddComponent<AlphaRaycaster>();
            raycaster.SelectiveMode = true;
        }
    }
}
