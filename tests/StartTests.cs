using UnityEngine;
using Xunit;

// Job 1: the start loads the Game scene, runs it, then the Welcome scene.
public class StartTests : GameTest
{
    [Fact]
    public void GameThenWelcomeSceneRunWithoutErrors()
    {
        Load("Game");
        Frames(300);
        Assert.Equal("1/3", TextOf("UI/DashBoard/Change Camera Button/Text"));
        Assert.NotNull(Camera.main.GetComponent<Init>());

        Load("Welcome");
        Frames(300);
        Assert.Null(GameObject.Find("UI"));
        Assert.Equal("Guest", TextOf("Canvas/" + UIReName.PlayerNamePath));
    }
}
