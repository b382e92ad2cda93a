/*
 * Moves the camera each LateUpdate through the CameraMode at the current mode's index, picked from
 * Prefs.Camera at Start; NextCameraMode disables that mode and enables the next one.
 */
using UnityEngine;

public class VehicleCameraController : MonoBehaviour
{
    public enum Mode
    {
        Internal,
        Follow,
        Orbit
    }

    public Mode mode = Mode.Follow;
    /// <summary>
    /// Each Mode value is an index into this array, so the two orders must match.
    /// </summary>
    public CameraMode[] m_cameraModes = { new InternalCameraMode(), new FollowCameraMode(), new OrbitCameraMode() };
    public MouseOrbit mouseOrbit;
    private Vector3 targetOffset = new Vector3(0f, 2f, 0f);
    private Transform target;

    private void Start()
    {
        target = FindObjectOfType<RCC_CarControllerV3>().transform;
        mode = (Mode)Prefs.Camera;
        mouseOrbit.SetTrailer();
        m_cameraModes[(int)mode].OnEnable(transform, target, targetOffset);
    }

    private void LateUpdate()
    {
        m_cameraModes[(int)mode].Update(transform, target, targetOffset, mouseOrbit.distance);
    }

    public void NextCameraMode()
    {
        m_cameraModes[(int)mode].OnDisable(transform, target, targetOffset);
        // Wraps past the end: from Orbit, (2 + 1) % 3 = 0 gives Internal.
        mode = (Mode)(((int)mode + 1) % m_cameraModes.Length);
        m_cameraModes[(int)mode].OnEnable(transform, target, targetOffset);
    }
}
