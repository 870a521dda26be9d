// Decorations, saved progress, sound and effects.
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks world objects and persistence: decorations that unlock on touch and keep their home spot
/// after a restart, the progress and settings that survive Save, Reset and Load, sound selection
/// and muting across pause and fail, and scenery effects that scroll, spin, swing, stop and remove
/// themselves. Engine.Reset followed by UserPrefs.Load stands in for a restart, so only saved
/// values should reach the second half of those tests.
/// </summary>
public class WorldTests : GameTest
{
    [Fact]
    public void Touching_a_decoration_unlocks_it_moves_it_home_and_it_starts_there_after_a_restart()
    {
        Level(1);
        // A mirror 2 units ahead is touched within 0.1 s, snaps to MirrorHome, drops its sparkle
        // and silhouette and disables its controller.
        GameObject mirror = Place("Mirror", new Vector3(0, 0, 2));
        Run(0.1f);
        Assert.Equal(Find("MirrorHome").transform.position.ToString(), mirror.transform.position.ToString());
        Assert.Null(Find("Sparkle"));
        Assert.Null(Find("MirrorSilhoutte"));
        Assert.Contains("DecorateHomePopup", Panels());
        Assert.False(mirror.GetComponent<DecorationController>().enabled);
        Engine.Reset();
        UserPrefs.Load();
        Assert.True((bool)UserPrefs.decorationPropsUnlockArray["Mirror"]);
        Level(1);
        // After the restart the unlocked mirror loads straight at its home.
        Assert.Equal(Find("MirrorHome").transform.position.ToString(), Find("Mirror").transform.position.ToString());
        Assert.Null(Find("Sparkle"));
        Assert.False(Find("Mirror").GetComponent<DecorationController>().enabled);
    }

    [Fact]
    public void Saved_progress_and_settings_survive_a_restart()
    {
        UserPrefs.currentLevel = 5;
        UserPrefs.currentEpisode = 2;
        UserPrefs.unlockLevelsArrays[1] = 7;
        UserPrefs.episodeUnlockArray[1] = true;
        UserPrefs.decorationPropsUnlockArray["piano"] = true;
        UserPrefs.totalCoins = 120;
        UserPrefs.totalScore = 300;
        UserPrefs.currentCameraControl = 4;
        UserPrefs.isMusic = false;
        UserPrefs.isRatesUS = true;
        UserPrefs.isFirstTimeGrabMove = false;
        UserPrefs.Save();
        Engine.Reset();
        UserPrefs.Load();
        Assert.Equal(new object[] { 5, 2, 7, true, true, 120, 300, 4, false, true, false },
            new object[] { UserPrefs.currentLevel, UserPrefs.currentEpisode, UserPrefs.unlockLevelsArrays[1], UserPrefs.episodeUnlockArray[1],
                UserPrefs.decorationPropsUnlockArray["piano"], UserPrefs.totalCoins, UserPrefs.totalScore, UserPrefs.currentCameraControl,
                UserPrefs.isMusic, UserPrefs.isRatesUS, UserPrefs.isFirstTimeGrabMove });
        // A decoration never set keeps false after a load.
        Assert.False((bool)UserPrefs.decorationPropsUnlockArray["Mirror"]);
    }

    [Fact]
    public void Sounds_follow_the_game_and_the_music_is_only_unmuted_when_the_setting_allows()
    {
        Level(0);
        AudioSource[] sources = SoundManager.Instance.GetComponents<AudioSource>();
        // Music plays on the first AudioSource and effects on the second.
        Assert.Equal("Sounds/GAMEPLAYSOUND", sources[0].clip.name);
        Assert.True(sources[0].isPlaying && !sources[0].mute);
        Press("OnCameraBtnClick");
        Assert.Equal("Sounds/BUTTONCLICKSOUND", sources[1].clip.name);
        Player.GetComponent<PlayerController>().playWaterSound();
        Assert.Equal("Sounds/WATERSOUND", sources[1].clip.name);
        Press("OnPauseClick");
        Engine.Frame();
        Assert.True(sources[0].mute);
        // Resume mutes the music again while the setting is off and unmutes it only when it is on.
        UserPrefs.isMusic = false;
        Click("btn_Resume");
        Assert.True(sources[0].mute);
        UserPrefs.isMusic = true;
        Press("OnPauseClick");
        Engine.Frame();
        Click("btn_Resume");
        Assert.False(sources[0].mute);
        Object.Instantiate(Resources.Load("uGUIMenus/LevelFail"));
        Engine.Frame();
        Assert.Equal("Sounds/LEVELFAILSOUND", sources[1].clip.name);
        // The fail panel stops the music and plays the fail sound.
        Assert.False(sources[0].isPlaying);
    }

    [Fact]
    public void Effects_scroll_spin_swing_stop_and_remove_themselves()
    {
        Level(1);
        Transform spin = Find("RotateEffect").transform, cat = Find("Cat").transform;
        GameObject blood = (GameObject)Object.Instantiate(Resources.Load("Effects/BloodSpurt"));
        Run(1);
        // The water texture scrolls 0.1 per second of game time.
        Assert.Equal(Time.time * 0.1f, Find("WaterSurface").GetComponent<Renderer>().material.mainTextureOffset.y, 3);
        // The spin effect turns about 60 degrees in the first second.
        Assert.InRange(Mathf.Abs(Mathf.DeltaAngle(0, spin.eulerAngles.z)), 60f, 62f);
        Assert.InRange(Find("ExclamationMark").transform.eulerAngles.y, 20f, 21f);
        // 50.00 matches a fixed step of 0.02 s per frame, as 1 / 0.02 = 50.
        Assert.Equal("FPS = 50.00", Label("FPS"));
        Assert.True(Find("SuccessEffect").GetComponent<ParticleSystem>().isPlaying);
        Assert.NotNull(Find("Splash"));
        Run(1);
        // The splash and the blood spurt are both removed between 1 s and 2 s.
        Assert.Null(Find("Splash"));
        Assert.True(blood == null);
        Run(1.1f);
        Assert.False(Find("SuccessEffect").GetComponent<ParticleSystem>().isPlaying);
        // The cat's yaw sits between 206 and 210 at 3.1 s and between 150 and 153 at 6.1 s.
        Assert.InRange(cat.eulerAngles.y, 206f, 210f);
        Run(3);
        Assert.InRange(cat.eulerAngles.y, 150f, 153f);
        Animator anim = Player.GetComponent<Animator>();
        Assert.True(anim.enabled);
        Camera.main.GetComponent<SmoothFollow>().enabled = false;
        // Turning the camera 180 degrees away from the whale switches its animator off.
        Camera.main.transform.Rotate(0, 180, 0);
        Engine.Frame();
        Assert.False(anim.enabled);
        Time.timeScale = 0;
        Run(1);
        Time.timeScale = 1;
        Run(0.5f);
        // After a second at timeScale 0 and half a second running again, the FPS label reads
        // between 10 and 40.
        Assert.InRange(float.Parse(Label("FPS").Substring(6), CultureInfo.InvariantCulture), 10f, 40f);
        // hidehud removes the HUD object, not only its visibility.
        Find("Manager").SendMessage("hidehud");
        Assert.Null(GameObject.FindWithTag("Hud"));
    }
}
