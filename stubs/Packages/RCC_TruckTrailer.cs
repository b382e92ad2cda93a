// Stand-in for the vehicle controller package's RCC_TruckTrailer (the hitch state; no joint physics).
using UnityEngine;

public class RCC_TruckTrailer : MonoBehaviour
{
    public bool isTrailerConnected;
}
