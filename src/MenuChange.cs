/*
 * Shows only the sibling page whose name equals menu, out of four fixed pages. Any other name
 * hides all four.
 */
using UnityEngine;

public class MenuChange : MonoBehaviour
{
    public void OnMenuChanged(string menu)
    {
        foreach (string page in new string[] { "Navigation", "Garage", "Settings", "Controls" })
        {
            transform.parent.Find(page).gameObject.SetActive(page == menu);
        }
    }
}
