// Stand-in for the vehicle controller package's RCC_MobileButtons (the on-screen controls' state).
using UnityEngine;

public class RCC_MobileButtons : MonoBehaviour
{
    public enum MobileController { TILT, STEER, BUTTON }

    public MobileController mobileController = MobileController.BUTTON;
    public float ccInput;
    public float sensitivity = 1f;
    public RCC_CarControllerV3 carController;

    private void Start()
    {
        SetController();
    }

    public void ChangeController(MobileController controller)
    {
        mobileController = controller;
    }

    public void SetController()
    {
        carController = FindObjectOfType<RCC_CarControllerV3>();
    }
}
