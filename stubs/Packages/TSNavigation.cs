// Stand-in for the traffic package's TSNavigation (traffic is not simulated).
using UnityEngine;

public class TSNavigation : MonoBehaviour
{
}
