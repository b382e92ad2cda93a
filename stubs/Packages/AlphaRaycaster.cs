// Stand-in for the UI package's AlphaRaycaster (alpha-tested UI raycasts; no raycasts are made).
using UnityEngine;

public class AlphaRaycaster : MonoBehaviour
{
    public bool SelectiveMode;
}
