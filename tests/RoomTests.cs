/*
 * Tests the title room scene (build index 0) by loading it, advancing simulated time with Host.Run
 * or Host.Frame, clicking objects or sending messages, and then checking component state.
 * InteractiveObject.busy and OverworldManager.exploreMode are static, so their values carry over
 * from one test to the next; tests reset or set them before relying on them. The Room helper gives
 * most tests the same starting point.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class RoomTests
{
    /// <summary>
    /// Reloads scene 0 and clears busy, because a test that ended with an object open would
    /// otherwise block clicks. It then runs three seconds of the opening before the test acts.
    /// </summary>
    static void Room()
    {
        World.Load(0);
        InteractiveObject.busy = false;
        Host.Run(3);
    }

    /// <summary>
    /// The distance shrinks as the camera swings toward endPos, so comparing two readings shows the
    /// direction of movement.
    /// </summary>
    static float CameraToEnd()
    {
        return Vector3.Distance(Host.Find("Camera").transform.position, Host.Find("endPos").transform.position);
    }

    [Fact]
    public void OpeningFadesInSwingsTheCameraAndStartsTheRadio()
    {
        World.Load(0);
        var radio = World.Get<AudioSource>("Radio");
        float start = CameraToEnd();
        // At 2.4 s the camera has covered more than half its distance but the radio is still
        // silent. By 2.6 s it plays station 0, and by 3.2 s the fade alpha is 0 to three decimals.
        Host.Run(2.4f);
        Assert.False(radio.isPlaying);
        Assert.True(CameraToEnd() < start / 2);
        Host.Run(0.2f);
        Assert.True(radio.isPlaying);
        Assert.Same(World.Get<AudioManager>("AudioManager").stations[0], radio.clip);
        Host.Run(0.6f);
        Assert.Equal(0f, World.Get<Image>("Fade").color.a, 3);
    }

    [Fact]
    public void ExploreHidesTheButtonsSwingsTheCameraAndTurnsExploreModeOn()
    {
        Room();
        // Explore mode is forced off, the start button shown and the camera moved away from
        // endPos, so one frame after Explore all three changes can be seen.
        OverworldManager.exploreMode = false;
        Host.Find("StartButton").SetActive(true);
        Host.Find("Camera").transform.position = new Vector3(0, 3, -10);
        float start = CameraToEnd();
        Host.Find("OverworldManager").SendMessage("Explore");
        Host.Frame();
        Assert.True(OverworldManager.exploreMode);
        Assert.False(Host.Find("StartButton").activeSelf);
        Assert.True(CameraToEnd() < start);
    }

    [Fact]
    public void PlayFadesTheRoomOutAndLoadsTheGameOnceOpaque()
    {
        Room();
        Host.Find("OverworldManager").SendMessage("Play");
        // At 5 s the room is still active and partly faded (alpha above 0.2). By 15 s scene 1 is
        // active.
        Host.Run(5);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.True(World.Get<Image>("Fade").color.a > 0.2f);
        Host.Run(10);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void LampClickTogglesTheBulbAndClearsBusy()
    {
        Room();
        var bulb = World.Get<Light>("Bulb");
        Host.Click(Host.Find("Lamp"));
        Assert.False(bulb.enabled);
        // Busy must already be clear here, otherwise the second click would be ignored and the
        // bulb would stay off.
        Assert.False(InteractiveObject.busy);
        Host.Click(Host.Find("Lamp"));
        Assert.True(bulb.enabled);
    }

    [Fact]
    public void RadioClickTurnsItOffAndOnAndItsButtonsPlayAStation()
    {
        Room();
        var radio = Host.Find("Radio");
        var source = radio.GetComponent<AudioSource>();
        var buttons = World.Get<Canvas>("RadioButtons");
        Host.Click(radio);
        Assert.False(source.isPlaying);
        Host.Click(radio);
        Assert.True(source.isPlaying);
        radio.SendMessage("RadioUI");
        Assert.True(buttons.enabled);
        // The station index is passed as a string, so "2" selects stations[2]. Playing a station
        // also hides the buttons.
        radio.SendMessage("RadioPlay", "2");
        Assert.Same(World.Get<AudioManager>("AudioManager").stations[2], source.clip);
        Assert.False(buttons.enabled);
        radio.SendMessage("RadioUI");
        radio.SendMessage("Back");
        Assert.False(buttons.enabled);
        Assert.False(InteractiveObject.busy);
    }

    [Fact]
    public void PhotosClickShowsThePhotoAndItsBackButtonUntilBack()
    {
        Room();
        Host.Click(Host.Find("Photos"));
        Host.Frame();
        Assert.True(World.Get<Image>("Photo").enabled);
        Assert.True(Host.Find("PhotoBack").activeSelf);
        Host.Find("Photos").SendMessage("Back");
        Host.Frame();
        Assert.False(World.Get<Image>("Photo").enabled);
        Assert.False(Host.Find("PhotoBack").activeSelf);
        Assert.False(InteractiveObject.busy);
    }

    [Fact]
    public void LookClickShowsTheLookButtonsUntilBack()
    {
        Room();
        var buttons = World.Get<Canvas>("LookButtons");
        Host.Click(Host.Find("Look"));
        Host.Frame();
        Assert.True(buttons.enabled);
        Host.Find("Look").SendMessage("Back");
        Host.Frame();
        Assert.False(buttons.enabled);
    }

    [Fact]
    public void ClicksDoNothingWhileAnObjectIsOpenOrOutsideExploreMode()
    {
        Room();
        var bulb = World.Get<Light>("Bulb");
        // An open Look keeps busy set, so the lamp click is ignored. The later click is ignored
        // because explore mode is off. Explore mode is restored before the assertion because the
        // flag is static.
        Host.Click(Host.Find("Look"));
        Host.Click(Host.Find("Lamp"));
        Assert.True(bulb.enabled);
        Host.Find("Look").SendMessage("Back");
        OverworldManager.exploreMode = false;
        Host.Click(Host.Find("Lamp"));
        OverworldManager.exploreMode = true;
        Assert.True(bulb.enabled);
    }

    [Fact]
    public void SoundSettingsClampAndSetTheirVolumesAndOneSoundManagerSurvives()
    {
        Room();
        var sound = World.Get<SoundManager>("SoundManager");
        // Volumes arrive as strings. 1.5 is clamped to 1, and the label shows "1". Later, -0.5 is
        // clamped to 0 on both music tracks.
        sound.gameObject.SendMessage("SetMasterVolume", "1.5");
        Assert.Equal(1f, sound.BGM.volume);
        Assert.Equal("1", World.Get<Text>("MasterVolume").text);
        sound.gameObject.SendMessage("SetMusicVolume", "-0.5");
        Assert.Equal(0f, sound.titleBGM.volume);
        Assert.Equal(0f, sound.levelBGM.volume);
        sound.gameObject.SendMessage("SetFXVolume", "0.4");
        Assert.Equal(0.4f, sound.SoundVol);
        // Returning to scene 0 loads its SoundManager again, but after one frame only the first
        // instance remains.
        World.Load(1);
        World.Load(0);
        Host.Frame();
        Assert.Same(sound, Assert.Single(Object.FindObjectsOfType<SoundManager>()));
    }
}
