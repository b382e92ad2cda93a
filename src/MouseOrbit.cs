/*
 * Orbits the camera around target after each frame's updates, at distance. SetTrailer switches
 * that distance between the truck and trailer values based on the saved hitch state.
 */
using UnityEngine;

public class MouseOrbit : MonoBehaviour
{
    public Transform target;
    public float distance = 10f;
    public float truckDistance = 10f;
    public float trailerDistance = 18f;
    private OrbitCameraMode orbit = new OrbitCameraMode();

    private void Start()
    {
        orbit.Initialize(transform);
    }

    private void LateUpdate()
    {
        // With no target, the camera is left where it is.
        if (target)
        {
            orbit.Update(transform, target, Vector3.zero, distance);
        }
    }

    public void SetTrailer()
    {
        distance = Prefs.IsTrailerContacted ? trailerDistance : truckDistance;
    }
}
