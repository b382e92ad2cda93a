/*
 * Runs a three-page carousel on a 10-second cycle. It eases the content's x from 892 to 0 to -892,
 * darkens the dot for the current page, and writes that page number to UISdkInterstitial._index.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollViewController : MonoBehaviour
{
    public Transform content;
    public float distance;
    private Vector3 contentVec;
    private float bounceFri;
    public float time;

    public Image dot1;
    public Image dot2;

    public Image dot3;

    void Start()
    {
        // Overrides any value set in the inspector, so the first page always starts offscreen at x
        // = 892.
        distance = 892;
        UISdkInterstitial._index = 0;
        contentVec = new Vector3(distance, 0, 0);
        content.localPosition = contentVec;
        dot1.color = new Color(0, 0, 0, 255);
        dot2.color = new Color(255, 255, 255, 255);
        dot3.color = new Color(255, 255, 255, 255);

    }

    public void Update()
    {
        time += Time.deltaTime;
        // Between 1 and 5 seconds, distance eases toward 0. bounceFri carries the SmoothDamp
        // velocity from frame to frame.
        if (time > 1 && distance >= 0)
        {
            distance = Mathf.SmoothDamp(distance, 0, ref bounceFri, 0.3f);
            dot1.color = new Color(255, 255, 255, 255);
            dot2.color = new Color(0, 0, 0, 255);
            dot3.color = new Color(255, 255, 255, 255);
            UISdkInterstitial._index = 1;
        }
        // Just after 5 seconds, both blocks can run in the same frame until distance drops below
        // 0. The later block's colors and index of 2 then win.
        if (time > 5 && time < 10)
        {
            distance = Mathf.SmoothDamp(distance, -892, ref bounceFri, 0.3f);
            dot1.color = new Color(255, 255, 255, 255);
            dot2.color = new Color(255, 255, 255, 255);
            dot3.color = new Color(0, 0, 0, 255);
            UISdkInterstitial._index = 2;
        }
        // After 10 seconds, distance snaps back to 892 without easing and the timer restarts.
        if (time > 10)
        {
            distance = 892;
            dot3.color = new Color(255, 255, 255, 255);
            dot2.color = new Color(255, 255, 255, 255);
            dot1.color = new Color(0, 0, 0, 255);
            time = 0;
            UISdkInterstitial._index = 0;
        }
        contentVec = new Vector3(distance, 0, 0);
        content.localPosition = contentVec;
    }
}
