// Stand-in for the traffic package's TSTrafficAI (traffic is not simulated).
using UnityEngine;

public class TSTrafficAI : MonoBehaviour
{
}
