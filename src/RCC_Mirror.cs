/*
 * Makes the attached camera a mirror: it flips the projection horizontally once, reverses culling
 * only while this camera renders, and enables the camera only while the parent car can be
 * controlled.
 */
using UnityEngine;

[AddComponentMenu("BoneCracker Games/Realistic Car Controller/Misc/Mirror")]
public class RCC_Mirror : MonoBehaviour
{
    private Camera cam;
    private RCC_CarControllerV3 carController;
    private void InvertCamera()
    {
        cam = GetComponent<Camera>();
        cam.ResetWorldToCameraMatrix();
        cam.ResetProjectionMatrix();
        // Scaling x by -1 mirrors the image but reverses triangle winding, so OnPreRender inverts
        // culling and OnPostRender restores it for other cameras.
        cam.projectionMatrix = cam.projectionMatrix * Matrix4x4.Scale(new Vector3(-1, 1, 1));
        carController = GetComponentInParent<RCC_CarControllerV3>();
    }

    void OnPreRender()
    {
        GL.invertCulling = true;
    }

    void OnPostRender()
    {
        GL.invertCulling = false;
    }

    void Update()
    {
        // The first Update only sets things up, and enabling follows from the next frame on.
        if (!cam)
            InvertCamera();
        else
        {
            cam.enabled = carController.canControl;
        }
    }
}
