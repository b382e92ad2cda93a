/*
 * Holds inspector data: entries pairing a From city with To cities, plus an arrow flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class NavigationPath : MonoBehaviour
{
    [System.Serializable]
    public class Navigate
    {
        public Custom.Cities From;
        public List<Custom.Cities> To;
    }

    public List<Navigate> NavigateTo;
    public bool IsArrowsStraight = true;

}
