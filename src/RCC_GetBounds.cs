/*
 * Finds the centre of the combined world-space box around an object's child renderers, leaving out
 * trail and particle renderers.
 */
using UnityEngine;

public class RCC_GetBounds : MonoBehaviour
{
    void Start()
    {

    }

    public static Vector3 GetBoundsCenter(Transform obj)
    {

        Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();

        Bounds bounds = new Bounds();
        bool _started = false;
        foreach (Renderer rend in renderers)
        {

            if (rend is TrailRenderer || rend is ParticleRenderer || rend is ParticleSystemRenderer)
                continue;

            // The first kept renderer seeds the box and later ones enlarge it; if none are kept,
            // the default box gives a zero centre.
            if (!_started)
            {

                _started = true;
                bounds = rend.bounds;
            }
            else
            {
                bounds.Encapsulate(rend.bounds);
            }

        }

        return bounds.center;

    }

}
