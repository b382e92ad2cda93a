using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Each test starts the engine afresh and loads a scene with the example's own builders.
public abstract class GameTest
{
    protected GameTest()
    {
        EngineHost.Reset();
        Scenes.Register();
        // The SDK keeps its ads in statics: a fresh game creates them again.
        CytarenSdk.IsAdInitDone = false;
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Frames(2);
    }

    // A Container job from Berlin to Leipzig as Get Job saves it, then a fresh Game scene.
    protected static void LoadWithJob(bool hitched)
    {
        Prefs.Job.JobID = 1;
        Prefs.Job.Name = "Container";
        Prefs.Job.From = "Berlin";
        Prefs.Job.To = "Leipzig";
        Prefs.Job.Km = 1200;
        Prefs.Job.Reward = 10000;
        Prefs.IsTrailerContacted = hitched;
        Load("Game");
        Frames(2);
    }

    protected static void Frames(int count)
    {
        EngineHost.Frame(count);
        Assert.Empty(EngineHost.Errors);
    }

    protected static GameObject Find(string path) => Program.Find(path);
    protected static T Get<T>(string path) => Find(path).GetComponent<T>();
    protected static string TextOf(string path) => Get<Text>(path).text;
    protected static void Click(string path) => Get<Button>(path).onClick.Invoke();
    protected static bool Active(string path) => Find(path).activeInHierarchy;
}
