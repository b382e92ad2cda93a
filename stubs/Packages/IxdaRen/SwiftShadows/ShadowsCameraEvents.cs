// Stand-in for the shadow package's ShadowsCameraEvents (a camera's shadow hook; nothing is rendered).
using UnityEngine;

namespace IxdaRen.SwiftShadows
{
    public class ShadowsCameraEvents : MonoBehaviour
    {
    }
}
