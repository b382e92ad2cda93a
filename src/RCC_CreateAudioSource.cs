/*
 * Creates and sets up an AudioSource on a new child of a given GameObject, and can add a high-pass
 * filter to an existing source. NewAudioSource copies the owner's pose, sets distance, volume,
 * clip and loop, and picks 2D or 3D playback. It can start playback and schedule the object's
 * destruction. Finally it files the object under an "All Audio Sources" child of the owner,
 * creating that child on first use.
 */
using UnityEngine;

public class RCC_CreateAudioSource : MonoBehaviour
{
    public static AudioSource NewAudioSource(GameObject go, string audioName, float minDistance, float maxDistance, float volume, AudioClip audioClip, bool loop, bool playNow, bool destroyAfterFinished)
    {



        GameObject _go = new GameObject(audioName);
        _go.transform.position = go.transform.position;
        _go.transform.rotation = go.transform.rotation;
        _go.transform.parent = go.transform;
        _go.AddComponent<AudioSource>();


        _go.GetComponent<AudioSource>().minDistance = minDistance;
        _go.GetComponent<AudioSource>().maxDistance = maxDistance;
        _go.GetComponent<AudioSource>().volume = volume;
        _go.GetComponent<AudioSource>().clip = audioClip;
        _go.GetComponent<AudioSource>().loop = loop;

        // When both distances are zero the sound has no position, so spatialBlend 0 plays it as
        // 2D; any other pair, such as 1 and 50, makes it fully 3D.
        if (minDistance == 0 && maxDistance == 0)
            _go.GetComponent<AudioSource>().spatialBlend = 0f;
        else
            _go.GetComponent<AudioSource>().spatialBlend = 1f;

        if (playNow)
        {

            _go.GetComponent<AudioSource>().playOnAwake = true;
            _go.GetComponent<AudioSource>().Play();

        }
        else
        {
            _go.GetComponent<AudioSource>().playOnAwake = false;
        }

        if (destroyAfterFinished)
        {

            if (audioClip)
            {
                // The delay is one clip length, for example 2.5 seconds, even when loop is true;
                // with no clip the object is destroyed straight away.
                Destroy(_go, audioClip.length);
            }
            else
            {
                Destroy(_go);
            }

        }

        // Both branches keep the source at the owner's world pose. An existing container keeps
        // world position, and a new container sits at the owner's origin with local offsets kept.
        if (go.transform.Find("All Audio Sources"))
        {
            _go.transform.SetParent(go.transform.Find("All Audio Sources"));
        }
        else
        {
            GameObject allAudioSources = new GameObject("All Audio Sources");
            allAudioSources.transform.SetParent(go.transform, false);
            _go.transform.SetParent(allAudioSources.transform, false);
        }


        return _go.GetComponent<AudioSource>();
    }

    public static void NewHighPassFilter(AudioSource source, float freq, int level)
    {
        if (source == null)
            return;

        // Each call adds one more filter component, and level is used as the resonance Q.
        AudioHighPassFilter _tempHighPassFilter = source.gameObject.AddComponent<AudioHighPassFilter>();
        _tempHighPassFilter.cutoffFrequency = freq;
        _tempHighPassFilter.highpassResonanceQ = level;
    }
}
