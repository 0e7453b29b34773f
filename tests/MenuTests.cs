using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void TitleClearsThePauseLogsKeysAndLoadsItsScenes()
    {
        Time.timeScale = 0;
        var go = new GameObject("Title");
        go.AddComponent<PauseManager>().canvasGroup = go.AddComponent<CanvasGroup>();
        var title = go.AddComponent<TitleManager>();
        Host.Frame();
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("Change Scene", Log);
        Host.Press(KeyCode.Space);
        Host.Frame();
        Assert.Contains("Change Scene", Log);

        title.LoadScene0();
        Assert.Equal("Tuto", SceneManager.GetActiveScene().name);
        title.LoadScene1();
        Assert.Equal("Play", SceneManager.GetActiveScene().name);
        title.LoadScene2();
        Assert.Equal("Workspace", SceneManager.GetActiveScene().name);
        Host.Frame();
        Assert.False(go);
    }
}
