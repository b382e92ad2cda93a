/*
 * A one-second coroutine counts seconds in lastStrike. When the count reaches nextStrike and
 * rainIntensity is above 0.5, it sets striking, and Update then flickers the light, the sky
 * brightness and two bolt objects every frame. The next tick clears striking, and Update restores
 * the brightness once. Thunder plays on the first tick of the following cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ligtning : MonoBehaviour {

    public AudioClip[] strikeSound;
    AudioSource audio1;
    public bool striking = false;
    public float lastStrike = 6;
    public float nextStrike = 15;
    WaitForSeconds shortWait = new WaitForSeconds(1);
    public float rainIntensity;
    Light myLight;
    GameObject Lightning;
    GameObject Lightning2;
    TOD_Sky sky;
    bool isSetFalse = true;
    VehicleCameraController cc;
    private float brightness;

    // Use this for initialization
    void Start () {
        myLight = GetComponent<Light>();
        Lightning = GameObject.Find("Assets/Sky Dome/Lightning/1");
        Lightning2 = GameObject.Find("Assets/Sky Dome/Lightning/2");
        sky = Object.FindObjectOfType<TOD_Sky>();

        audio1 = gameObject.AddComponent<AudioSource>();
        cc = Camera.main.GetComponent<VehicleCameraController>();
    }

    void Update () {
        if (striking) {
            // Random.value is between 0 and 1, so the flash is on in about 90% of frames.
            if (Random.value > 0.1)
            {
                myLight.enabled = true;
                sky.Atmosphere.Brightness = 2;
            }
            else
            {
                myLight.enabled = false;
                sky.Atmosphere.Brightness = brightness;
            }

            // The two bolts are chosen independently in each frame: about 40% visible for the
            // first and 30% for the second.
            if (Random.value > 0.6) Lightning.SetActive(true);
            else Lightning.SetActive(false);

            if (Random.value > 0.7) Lightning2.SetActive(true);
            else Lightning2.SetActive(false);
        }
        else if (!isSetFalse)
        {
            // This runs once per strike because isSetFalse stays true until CountStrike sets up
            // another strike.
            isSetFalse = true;
            sky.Atmosphere.Brightness = brightness;
            Lightning.SetActive(false);
            Lightning2.SetActive(false);
            myLight.enabled = false;
        }
	}

    IEnumerator CountStrike () {
        yield return shortWait;
        lastStrike++;

        // Trace: the strike starts at N. N+1 clears striking. N+2 is more than N+1, so the count
        // resets to 0 and a new nextStrike of 15 to 24 is picked.
        if (lastStrike == nextStrike) {
            if (rainIntensity > .5) {
                Lightning.transform.parent.rotation = Quaternion.Euler(0, Camera.main.transform.eulerAngles.y + Random.Range(-50f, 50f), 0);
                striking = true;
                // The brightness is saved before Update forces it to 2, so it can be restored
                // afterwards.
                brightness = sky.Atmosphere.Brightness;
                isSetFalse = false;
            }
        } else
            striking = false;

        if (lastStrike > nextStrike + 1) {
            lastStrike = 0;
            nextStrike = Random.Range(15, 25);
        }
            
        // This fires three ticks after a strike. It needs at least two clips in strikeSound.
        if (lastStrike == 1 && !audio1.isPlaying && rainIntensity > .5) {
            int i = (Random.value > .5) ? 0 : 1;
            audio1.clip = strikeSound[i];
            if (cc.mode == VehicleCameraController.Mode.Internal)
                audio1.volume = .2f;
            else
                audio1.volume = 1;
            audio1.Play();
        }

        // Each tick starts a new coroutine, and StopAllCoroutines in OnDisable ends the chain.
        StartCoroutine(CountStrike());
    }

    void OnEnable() {
        StartCoroutine(CountStrike());
    }

    void OnDisable () {
        isSetFalse = true;
        sky.Atmosphere.Brightness = 1.5f;
        Lightning.SetActive(false);
        Lightning2.SetActive(false);
        myLight.enabled = false;
        striking = false;
        StopAllCoroutines();
    }
}
