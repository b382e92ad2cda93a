// Stand-in for the vehicle controller package's RCC_Chassis (chassis sway; nothing is simulated).
using UnityEngine;

public class RCC_Chassis : MonoBehaviour
{
}
