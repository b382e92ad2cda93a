/*
 * Scrolls the road, mountain and tree transforms backward in an endless loop, wrapping each one to
 * a far position once it passes a threshold, and now and then drives a single traffic car forward.
 * Start clones each traffic prefab under the child named Traffic, strips its driving and physics
 * components, gives the FL and RL wheels a spin animator, and hides it before it starts the loop.
 * Only one clone runs at a time, tracked through selectedTraffic and isTrafficRunning.
 */
using System.Collections;
using UnityEngine;

public class MoveRoad : MonoBehaviour
{
    public float roadSpeed = 1;
    public float mountainSpeed = 1;
    public float treeSpeed = 1;
    public Transform[] roads = new Transform[0];
    public Transform[] mountains = new Transform[0];
    public Transform[] trees = new Transform[0];
    public Transform[] traffic = new Transform[0];
    public Transform[] trafficSpawned = new Transform[0];
    Transform selectedTraffic;
    bool isTrafficRunning;

    WaitForSeconds shortWait = new WaitForSeconds(.005f);
    void Start()
    {
        // Sized to match traffic, so index i lines up with each source prefab.
        trafficSpawned = new Transform[traffic.Length];

        int i = 0;
        foreach (var item in traffic)
        {
            GameObject go = Instantiate(item.gameObject, transform.Find("Traffic"));
            go.transform.localPosition = new Vector3(-4, -1.94f, -60);
            Destroy(go.GetComponent<TSSimpleCar2>());
            Destroy(go.GetComponent<TSTrafficAI>());
            Destroy(go.GetComponent<TSNavigation>());
            Destroy(go.GetComponent<Rigidbody>());

            foreach (Transform wheel in go.transform.Find("Wheels"))
            {
                if (wheel.name == "FL" || wheel.name == "RL")
                {
                    wheel.gameObject.AddComponent<Animator>();
                    // Needs an object named Bg with a child RenderCam holding a WelcomeInit, whose
                    // spin controller every wheel shares.
                    wheel.gameObject.GetComponent<Animator>().runtimeAnimatorController = GameObject.Find("Bg").transform.Find("RenderCam").GetComponent<WelcomeInit>().spin;
                }
            }

            go.gameObject.SetActive(false);
            trafficSpawned[i] = go.transform;
            i++;
        }

        StartCoroutine(UpdateRoad());
    }

    IEnumerator UpdateRoad()
    {
        while (true)
        {
            foreach (var item in roads)
            {
                // Example: a segment at z -166 or lower jumps to 83, a span of 249 units.
                if (item.localPosition.z <= -166)
                {
                    item.localPosition = new Vector3(0, 0, 83);
                }

                // Translate defaults to local space, so each segment moves along its own back
                // axis.
                item.Translate(Vector3.back * roadSpeed * Time.deltaTime);
            }

            foreach (var item in mountains)
            {
                if (item.localPosition.z <= -1800)
                {
                    item.localPosition = new Vector3(0, 0, 600);
                }

                item.Translate(Vector3.back * mountainSpeed * Time.deltaTime);
            }

            foreach (var item in trees)
            {
                if (item.localPosition.z <= -380)
                {
                    item.localPosition = new Vector3(0, 0, 380);
                }

                item.Translate(Vector3.back * treeSpeed * Time.deltaTime);
            }

            if (isTrafficRunning)
            {
                // Past z 20 the car is reset to its spawn point and hidden, which frees the slot.
                if (selectedTraffic.localPosition.z >= 20)
                {
                    selectedTraffic.localPosition = new Vector3(-4, -1.94f, -60);
                    isTrafficRunning = false;
                    selectedTraffic.gameObject.SetActive(false);
                }

                selectedTraffic.Translate(Vector3.forward * 15 * Time.deltaTime);
            }
            else
            {
                // One chance in 1000 per tick, because the int Range excludes its upper bound.
                if (Random.Range(0, 1000) == 7)
                {
                    isTrafficRunning = true;
                    selectedTraffic = trafficSpawned[Random.Range(0, trafficSpawned.Length)];
                    selectedTraffic.gameObject.SetActive(true);
                }
            }
            yield return shortWait;
        }
    }
}
