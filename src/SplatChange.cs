/*
 * Holds an inspector-assigned array of materials and has no behaviour of its own.
 */
using UnityEngine;

public class SplatChange : MonoBehaviour
{
    public Material[] materials;
}
