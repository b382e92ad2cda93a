/*
 * Destroy removes this component's GameObject. The inner call resolves to Unity's Destroy(Object)
 * overload.
 */
using UnityEngine;

public class Purchaser : MonoBehaviour
{
    public void Destroy()
    {
        Destroy(gameObject);
    }
}
