/*
 * Renders the attached camera manually about every 0.05 seconds while enabled, through one looping
 * coroutine.
 */
using System.Collections;
using UnityEngine;

public class MirrorCamera : MonoBehaviour
{
    Camera cam;
    WaitForSeconds shortWait = new WaitForSeconds(.05f);
    void OnEnable()
    {
        cam = GetComponent<Camera>();
        // Clears any earlier loop so that re-enabling never runs two.
        StopAllCoroutines();
        StartCoroutine(DelayedRendering());
    }

    public IEnumerator DelayedRendering()
    {
        while (true)
        {
            cam.Render();
            yield return shortWait;
        }
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }
}
