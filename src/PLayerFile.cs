/*
 * On Awake, finds child UI elements by the paths in UIReName, fills the name and level texts from
 * Prefs, and wires the Play button to load the Game scene and the stats button to show the stats
 * child.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PLayerFile : MonoBehaviour {
    private Text playerName;
    private Text playerLevel;
    private Transform PlayButton;
    private Transform StatesButton;
    void Awake () {
        Init();
    }

    void Init()
    {
        // Every path must exist under this transform, or Init throws on the null lookup.
        playerName = transform.Find(UIReName.PlayerNamePath).GetComponent<Text>();
        playerName.text = Prefs.Player;

        playerLevel = transform.Find(UIReName.PlayerLvPath).GetComponent<Text>();
        playerLevel.text = Prefs.Level.ToString();

        PlayButton = transform.Find(UIReName.PlayButtonPath);
        PlayButton.GetComponent<Button>().onClick.AddListener(() => SceneManager.LoadScene("Game"));

        StatesButton = transform.Find(UIReName.ShowStatsButtonPath);
        // The stats object is looked up at click time, not cached in advance.
        StatesButton.GetComponent<Button>().onClick.AddListener(() => transform.Find(UIReName.PlayerStatePath).gameObject.SetActive(true));
    }
}
