/*
 * Follows the car from above and behind, rendering manually about every 0.087 seconds. Start
 * applies the optional replacement shader, takes the first RCC_CarControllerV3 found as its
 * target, then starts the loop.
 */
using System.Collections;
using UnityEngine;

public class NavigationCamera : MonoBehaviour
{
    public Shader navShader;
    private Camera cam;
    public Transform target;
    private float currentRotationAngle;
    public float distance = 80.0f;
    public float height = 70.0f;
    WaitForSeconds shortWait = new WaitForSeconds(.0866667f);
    void Start()
    {
        if (navShader != null)
        {
            GetComponent<Camera>().SetReplacementShader(navShader, "RenderType");
        }

        cam = GetComponent<Camera>();
        target = FindObjectOfType<RCC_CarControllerV3>().transform;
        StartCoroutine(DelayedRendering());
    }

    public IEnumerator DelayedRendering()
    {
        while (true)
        {
            // Eases the yaw toward the car's; LerpAngle takes the short way across 0/360.
            currentRotationAngle = Mathf.LerpAngle(transform.eulerAngles.y, target.eulerAngles.y, Time.deltaTime * 15);
            transform.position = new Vector3(target.position.x, target.position.y + height, target.position.z);
            // Pulls back distance units along the eased heading, height units above the car.
            transform.position -= Quaternion.Euler(0, currentRotationAngle, 0) * Vector3.forward * distance;
            transform.LookAt(target);
            cam.Render();
            yield return shortWait;
        }
    }
}
