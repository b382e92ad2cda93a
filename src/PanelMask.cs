using UnityEngine;

public class PanelMask : MonoBehaviour
{
    public GameObject popad;
    public GameObject moreGame;
    public GameObject quitGame;
    public GameObject mask;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // This is polled every frame, so the mask follows the three panels no matter which code
        // toggles them.
        if (popad.activeSelf || moreGame.activeSelf || quitGame.activeSelf)
        {
            mask.gameObject.SetActive(true);
        }
        else
        {
            mask.gameObject.SetActive(false);
        }

    }
}
