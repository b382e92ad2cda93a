/*
 * When enabled, removes any ShadowsCameraEvents component on the same GameObject, so this camera
 * runs without it.
 */
using UnityEngine;

namespace IxdaRen.SwiftShadows {
    [ExecuteInEditMode]
    [RequireComponent(typeof(Camera))]
    public class NoShadowsCamera : MonoBehaviour {
        private void OnEnable() {
            ShadowsCameraEvents shadowsCameraEvents = GetComponent<ShadowsCameraEvents>();
            if (shadowsCameraEvents == null)
                return;

            Destroy(shadowsCameraEvents);
        }
    }
}
