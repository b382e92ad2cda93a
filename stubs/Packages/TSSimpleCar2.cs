// Stand-in for the traffic package's TSSimpleCar2 (traffic is not simulated).
using UnityEngine;

public class TSSimpleCar2 : MonoBehaviour
{
}
