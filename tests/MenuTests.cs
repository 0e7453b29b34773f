/*
 * Checks title, pause, interlude, animation button, dropdown sample and example-level scripts.
 * Most tests call their public methods or press keys, then read Time.timeScale, the active scene,
 * component fields or Log.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void TitleClearsThePauseLogsKeysAndLoadsItsScenes()
    {
        // Time.timeScale starts at 0 so that the TitleManager setting it back to 1 on its first
        // frame can be seen.
        Time.timeScale = 0;
        var go = new GameObject("Title");
        go.AddComponent<PauseManager>().canvasGroup = go.AddComponent<CanvasGroup>();
        var title = go.AddComponent<TitleManager>();
        Host.Frame();
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("Change Scene", Log);
        // "Change Scene" is logged only after Space, not on the first frame.
        Host.Press(KeyCode.Space);
        Host.Frame();
        Assert.Contains("Change Scene", Log);

        // LoadScene0, 1 and 2 load "Tuto", "Play" and "Workspace". One frame after the last load,
        // the Title object of the old scene is gone.
        title.LoadScene0();
        Assert.Equal("Tuto", SceneManager.GetActiveScene().name);
        title.LoadScene1();
        Assert.Equal("Play", SceneManager.GetActiveScene().name);
        title.LoadScene2();
        Assert.Equal("Workspace", SceneManager.GetActiveScene().name);
        Host.Frame();
        Assert.False(go);
    }

    [Fact]
    public void PauseButtonsToggleTheMenuAndLoadTheFirstScene()
    {
        PlayerScene();
        // LaunchResume toggles: the first call shows the menu (alpha 1, interactable) and stops
        // time, and the second hides it and restores timeScale 1.
        pause.LaunchResume();
        Assert.Equal(1, pause.canvasGroup.alpha);
        Assert.True(pause.canvasGroup.interactable);
        Assert.Equal(0, Time.timeScale);
        pause.LaunchResume();
        Assert.Equal(0, pause.canvasGroup.alpha);
        Assert.Equal(1, Time.timeScale);
        // LaunchMenu loads build index 0, and the pause manager is gone a frame later.
        pause.LaunchMenu();
        Host.Frame();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.False(pause);
    }

    [Fact]
    public void InterludePlaysAndPausesOnN()
    {
        // Sounds sets up the audio that Interlude plays; N alternately starts and pauses
        // musicSource_Interlude.
        Sounds();
        new GameObject("Interlude").AddComponent<Interlude>();
        Host.Press(KeyCode.N);
        Host.Frame();
        Assert.True(audio.musicSource_Interlude.isPlaying);
        Host.Press(KeyCode.N);
        Host.Frame();
        Assert.False(audio.musicSource_Interlude.isPlaying);
    }

    [Fact]
    public void AnimationButtonCrossFadesToItsStateWhenEnabled()
    {
        var go = new GameObject("Button");
        var animator = go.AddComponent<Animator>();
        go.AddComponent<AnimationButton>().Set("animator", animator).Set("AN_Button", "AN_Switch_R3_Button");
        Host.Frame();
        Assert.Equal("AN_Switch_R3_Button", animator.state);
        // Idle replaces the state, so seeing AN_Button again after disabling and enabling shows
        // the crossfade runs on each enable.
        animator.Play("Idle");
        go.SetActive(false);
        go.SetActive(true);
        Host.Frame();
        Assert.Equal("AN_Switch_R3_Button", animator.state);
    }

    [Fact]
    public void DropdownSampleWritesBothValuesOrTheError()
    {
        var go = new GameObject("Sample");
        var text = go.AddComponent<TextMeshProUGUI>();
        var without = go.AddComponent<TMP_Dropdown>();
        var with = go.AddComponent<TMP_Dropdown>();
        var sample = go.AddComponent<DropdownSample>().Set("text", text).Set("dropdownWithoutPlaceholder", without).Set("dropdownWithPlaceholder", with);
        // A with-placeholder value of -1 gives the error text. Once both are set, the text reads
        // the without-placeholder value first, for example "2 - 1".
        without.value = 2;
        with.value = -1;
        sample.OnButtonClick();
        Assert.Equal("Error: Please make a selection", text.text);
        with.value = 1;
        sample.OnButtonClick();
        Assert.Equal("Selected values:\n2 - 1", text.text);
    }

    [Fact]
    public void TestYesBuildsTheExampleLevelAndDictionionaryLogs()
    {
        new GameObject("Level").AddComponent<Test_yes>();
        new GameObject("Dictionary").AddComponent<Dictionionary>();
        Host.Frame();
        // Building the example level must log no exception, and Dictionionary logs its value line.
        Assert.DoesNotContain("Exception", Log);
        Assert.Contains("valeur orin est = 0", Log);
    }
}
