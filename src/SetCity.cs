/*
 * Tracks which city the player is in: entering this trigger stores the object's name as
 * Prefs.CurrentCity and leaving clears it. Job pairs a city with a distance.
 */
using static Custom;
using UnityEngine;

public class SetCity : MonoBehaviour
{
    public Job[] jobs = new Job[0];

    private void OnTriggerEnter(Collider c)
    {
        if (c.tag == "Player")
        {
            Prefs.CurrentCity = transform.name;
        }
    }
    private void OnTriggerExit(Collider c)
    {
        if (c.tag == "Player")
        {
            Prefs.CurrentCity = string.Empty;
        }
    }
    [System.Serializable]
    public class Job
    {
        public Cities City;
        public int Km;
    }
}
