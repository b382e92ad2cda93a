/*
 * Spins the object about its local up axis by _RotationSpeed degrees per frame, so its speed
 * depends on frame rate.
 */
using UnityEngine;

public class RotationSelf : MonoBehaviour {

    public float _RotationSpeed;
    void Update()
    {
        transform.Rotate(Vector3.up, _RotationSpeed);
    }
}
