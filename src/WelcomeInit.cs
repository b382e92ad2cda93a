/*
 * Holds one RuntimeAnimatorController reference, spin, and has no behaviour.
 */
using UnityEngine;

public class WelcomeInit : MonoBehaviour
{
    public RuntimeAnimatorController spin;
}
