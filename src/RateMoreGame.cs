using UnityEngine;

public class RateMoreGame : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // On Android the back button arrives as Escape, so back starts the quit flow.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnQuit();
        }
    }

    public void RateUs()
    {
        CytarenSdk.Instance.RateApp();
    }

    public void OpenMoreGame()
    {
        CytarenSdk.Instance.OpenMoreGame();
    }

    public void OnQuit()
    {
        CytarenSdk.Instance.OnQuitGame();
    }

}
