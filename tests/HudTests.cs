// The HUD, challenges, hint arrows, radar and camera.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Exercises the in-game HUD through the test engine: each test loads a level, advances simulated
/// time with Run, fires HUD handlers by name with Press, then reads panel alpha, label text and the
/// shared Variables and UserPrefs statics. The tests cover the level description fade, trigger
/// button, blood overlay, camera setting, health bar, challenge picker and timer, hint arrow, radar
/// and follow camera. Several tests write state such as UserPrefs or Variables before acting, so
/// the order of steps inside a test matters.
/// </summary>
public class HudTests : GameTest
{
    [Fact]
    public void Hud_fades_the_level_text_in_and_out_and_drives_its_buttons_and_overlays()
    {
        // The KillCount label shows the second argument, here 3, as the starting mission count.
        Level(0, 3);
        Assert.Equal(Constants.LEVEL_DESCRIPTION[0], Label("LevelDescription"));
        Assert.Equal("3", Label("KillCount"));
        // ButtonUp starts hidden; the reset at the end of this test is what brings it to full
        // alpha.
        Assert.Equal(0f, Alpha("ButtonUp"));
        // The Run calls add up to a timeline: fully shown by 1.1 s, still shown at 5.9 s, part-way
        // out at 6.4 s (alpha 0.5–0.7) and gone by 7.2 s.
        Run(1.1f);
        Assert.Equal(1f, Alpha("LevelDescriptionPanel"));
        Run(4.8f);
        Assert.Equal(1f, Alpha("LevelDescriptionPanel"));
        Run(0.5f);
        Assert.InRange(Alpha("LevelDescriptionPanel"), 0.5f, 0.7f);
        Run(0.8f);
        Assert.Equal(0f, Alpha("LevelDescriptionPanel"));
        Hud.ShowTriggerButton();
        Assert.Equal(1f, Alpha("TriggerButtonPanel"));
        // Sprite names are compared with their full resource path, as the test engine names loaded
        // assets.
        Assert.Equal("Sprites/Attack-to-Grab-Button", Find("TriggerButton").GetComponent<Image>().sprite.name);
        Assert.Equal("Sprites/Attack-to-Grab-Button-press", Find("TriggerButton").GetComponent<Button>().spriteState.pressedSprite.name);
        Hud.HideTriggerButton();
        Assert.Equal(0f, Alpha("TriggerButtonPanel"));
        // The overlay peaks near 0.7 within 0.1 s and then decays below 0.01 within a further 3 s.
        Hud.blinkBloodyScreen();
        Run(0.1f);
        Assert.InRange(Alpha("BloodyScreen"), 0.7f, 0.75f);
        Run(3);
        Assert.True(Alpha("BloodyScreen") < 0.01f);
        // On a freshly loaded level, one press moves the camera setting to 2.
        Press("OnCameraBtnClick");
        Assert.Equal(2, UserPrefs.currentCameraControl);
        GameObject oldPlayer = Player;
        Press("OnResetClick");
        // Destroyed objects only go away at the end of a frame, so a frame must pass before
        // Unity's overloaded == reports the old player as null.
        Engine.Frame();
        Assert.True(oldPlayer == null);
        Assert.Equal(1f, Alpha("ButtonUp"));
    }

    [Fact]
    public void Camera_button_wraps_the_setting_back_to_1()
    {
        Level(1);
        // Both 8 and 12 wrap to 1, so any value at or above the top of the cycle restarts it.
        UserPrefs.currentCameraControl = 8;
        Press("OnCameraBtnClick");
        Assert.Equal(1, UserPrefs.currentCameraControl);
        UserPrefs.currentCameraControl = 12;
        Press("OnCameraBtnClick");
        Assert.Equal(1, UserPrefs.currentCameraControl);
    }

    [Fact]
    public void Health_bar_drains_to_the_health_ratio()
    {
        Level(1);
        Hud.showPlayerHealthBar();
        // 3 of 12 gives a target fill of 0.25; the lower bound of 0.23 allows for the bar still
        // easing toward it after 1 s.
        Hud.setPlayerHealth(3, 12);
        Run(1);
        Assert.InRange(Find("PlayerHealthBar").GetComponent<Image>().fillAmount, 0.23f, 0.25f);
    }

    [Fact]
    public void Swimming_into_a_marker_opens_the_picker_which_counts_down_into_the_timed_challenge_that_times_out_back_to_it()
    {
        Level(1);
        // With the stick held forward, the whale reaches the marker placed 25 units ahead within a
        // second, and the picker replaces the joystick.
        Place("ChallengeArea1", new Vector3(0, 0, 25));
        Stick(0, 1);
        Run(1);
        Assert.Contains("QuestPickPanel", Panels());
        Assert.Equal(1, Variables.areaID);
        Assert.Null(Find("Joystick"));
        // The countdown is still running at 6.4 s and the challenge has started by 6.6 s, which
        // also brings the joystick back.
        Run(5.4f);
        Assert.False(Variables.isChallengeOn);
        Run(0.2f);
        Assert.NotNull(Find("Joystick"));
        Assert.DoesNotContain("QuestPickPanel", Panels());
        Assert.True(Variables.isChallengeOn);
        Assert.Equal(1, Variables.currentChallengeArea);
        // The timer reads 0:59 right after the start and 0:57 after 2.1 s, so partial seconds are
        // cut off rather than rounded.
        Assert.Equal("0:59", Label("lbl_TimeHUD"));
        Run(2.1f);
        Assert.Equal("0:57", Label("lbl_TimeHUD"));
        Run(58);
        Assert.False(Variables.isChallengeOn);
        // When the time runs out, the picker reappears exactly once rather than stacking a second
        // copy.
        Assert.Single(Panels(), "QuestPickPanel");
        Assert.DoesNotContain("level-end ad", AdsManager.Instance.requests);
        // The level-end ad is only requested after a further 67 s, not at the timeout itself.
        Run(67);
        Assert.Contains("level-end ad", AdsManager.Instance.requests);
    }

    [Fact]
    public void A_marker_touched_during_a_challenge_opens_nothing_and_leaving_closes_the_picker()
    {
        Level(1);
        // While a challenge is on, touching a marker 4 units ahead must not open the picker.
        Variables.isChallengeOn = true;
        GameObject marker = Place("ChallengeArea1", new Vector3(0, 0, 4));
        Run(0.1f);
        Assert.DoesNotContain("QuestPickPanel", Panels());
        Variables.isChallengeOn = false;
        marker.transform.position += new Vector3(0, 0, 50);
        Run(3);
        Place("ChallengeArea1", new Vector3(0, 0, 4));
        Run(0.1f);
        Assert.Contains("QuestPickPanel", Panels());
        marker.transform.position += new Vector3(0, 0, 50);
        // The picker is still open after 2.4 s and gone by 2.6 s.
        Run(2.4f);
        Assert.Contains("QuestPickPanel", Panels());
        Run(0.2f);
        Assert.DoesNotContain("QuestPickPanel", Panels());
    }

    [Fact]
    public void Challenge_success_shows_its_reward_two_seconds_later_and_saves_it()
    {
        Level(1);
        SingletonForScripts<ChallengeManager>.Instance.startLocationChallenge(2);
        // A success straight after the start checks the reward delay: the panel is absent at 1.9 s
        // and present at 2.1 s.
        Hud.StopTimerOnSuccess();
        Run(1.9f);
        Assert.DoesNotContain("QuestComplete", Panels());
        Run(0.2f);
        Assert.Contains("QuestComplete", Panels());
        Assert.Equal("25", Label("CoinsValue"));
        // Reloading from storage shows the score and coins were saved, not only held in memory.
        UserPrefs.Load();
        Assert.Equal(Constants.CHALLENGE_SCORES[2][0], UserPrefs.totalScore);
        Assert.Equal(Constants.CHALLENGE_COINS[2][0], UserPrefs.totalCoins);
    }

    [Fact]
    public void Timer_shows_minutes_and_zero_padded_seconds()
    {
        Level(1);
        // Challenge 4 in area 5 starts at 2:29; after 25 s the timer reads 2:04 and after 120 s
        // more 0:04, so seconds are zero-padded and minutes are not.
        Variables.selectedChallengeID = 4;
        SingletonForScripts<ChallengeManager>.Instance.startLocationChallenge(5);
        Engine.Frame();
        Assert.Equal("2:29", Label("lbl_TimeHUD"));
        Run(25);
        Assert.Equal("2:04", Label("lbl_TimeHUD"));
        Run(120);
        Assert.Equal("0:04", Label("lbl_TimeHUD"));
    }

    [Fact]
    public void Hint_arrow_turns_to_the_nearest_target_of_a_fetch_quest_and_hides()
    {
        Level(1);
        Variables.areaID = 1;
        // Challenge 1 in area 1 is a fetch quest whose nearest target here is at (80, 200, 40).
        SingletonForScripts<ChallengeManager>.Instance.startLocationChallenge(1);
        MeshRenderer arrow = Find("ArrowMesh").GetComponent<MeshRenderer>();
        Assert.True(arrow.enabled);
        Run(0.1f);
        Vector3 toTarget = (new Vector3(80, 200, 40) - Find("AlignedArrow").transform.position).normalized;
        // A dot product above 0.999 means the arrow points within about 2.6 degrees of the target.
        Assert.True(Vector3.Dot(toTarget, Find("AlignedArrow").transform.forward) > 0.999f);
        // Showing the challenge list hides the arrow mesh and clears hintActive.
        SingletonForScripts<ChallengeManager>.Instance.showChallenges();
        Assert.False(arrow.enabled);
        Assert.False(Variables.hintActive);
        GameObject hint = Find("HintArrow");
        hint.transform.position = new Vector3(10, 0, 0);
        // With an empty target list, the arrow at x = 10 ends up facing negative x.
        hint.GetComponent<ArrowController>().EnableHintArrow(new List<int>());
        Run(0.1f);
        Assert.True(Vector3.Dot(-Vector3.right, hint.transform.forward) > 0.999f);
    }

    [Fact]
    public void Radar_draws_its_background_the_player_and_targets_pinning_far_ones_to_the_edge()
    {
        Level(0, 3);
        Run(0.1f);
        // Six draws per frame, three of them the level's three human targets.
        Assert.Equal(6, Engine.Drawn.Count);
        Assert.Equal(3, Engine.Drawn.Count(d => d.texture.name == "Radar/Target"));
        GameObject[] humans = GameObject.FindGameObjectsWithTag("Human");
        // The humans are moved 300 ahead and 160 and 170 to the right.
        humans[0].transform.position = Player.transform.position + new Vector3(0, 0, 300);
        humans[1].transform.position = Player.transform.position + new Vector3(160, 0, 0);
        humans[2].transform.position = Player.transform.position + new Vector3(170, 0, 0);
        Run(0.05f);
        Rect[] targets = Engine.Drawn.Where(d => d.texture.name == "Radar/Target").Select(d => d.rect).ToArray();
        // Only two targets are drawn after the move, and those two share an x within three
        // decimals, so different distances end up at one edge position.
        Assert.Equal(2, targets.Length);
        Assert.Equal(targets[0].x, targets[1].x, 3);
        Find("Radar").GetComponent<Radar>().Pause();
        Run(0.05f);
        // While paused, the first draw is placed at x = -1220.
        Assert.Equal(-1220f, Engine.Drawn[0].rect.x);
        Find("Radar").GetComponent<Radar>().Resume();
        Object.Destroy(humans[1]);
        // The destroyed human is gone by the next frame, and a new search draws a single target
        // while the first draw is back at a positive x.
        Find("Radar").GetComponent<Radar>().StartSearch(0);
        Run(0.05f);
        Assert.Single(Engine.Drawn, d => d.texture.name == "Radar/Target");
        Assert.True(Engine.Drawn[0].rect.x > 0);
    }

    [Fact]
    public void Camera_follows_at_the_preset_eases_up_in_terrain_and_resets_to_its_stored_pose()
    {
        Level(1);
        // One press selects camera setting 2, and the camera settles near (0, 206, -16) within 3
        // s.
        Press("OnCameraBtnClick");
        Run(3);
        Assert.True(Vector3.Distance(new Vector3(0, 206, -16), Camera.main.transform.position) < 0.2f);
        Transform body = Find("CameraBody").transform;
        GameObject rock = Find("Rock");
        // Rock placed at the camera lifts the camera body to a local (0, 3, -2) and pitches it 20
        // degrees within half a second.
        rock.transform.position = Camera.main.transform.position;
        Run(0.5f);
        Assert.True(Vector3.Distance(new Vector3(0, 3, -2), body.localPosition) < 0.01f);
        Assert.Equal(20f, body.localEulerAngles.x, 1);
        rock.transform.position += new Vector3(0, -100, 0);
        Run(0.5f);
        Assert.True(body.localPosition.magnitude < 0.01f);
        // A contact of only 0.1 s must still ease back to a zero local offset once the rock
        // leaves.
        rock.transform.position = Camera.main.transform.position;
        Run(0.1f);
        rock.transform.position += new Vector3(0, -100, 0);
        Run(0.5f);
        Assert.True(body.localPosition.magnitude < 0.01f);
        Camera.main.GetComponent<SmoothFollow>().enabled = false;
        // At y 250 the camera is above the 240 ceiling the whale keeps in the player tests, and
        // fog and the child particle system switch off.
        Camera.main.transform.position = new Vector3(50, 250, 50);
        Run(0.1f);
        Assert.False(RenderSettings.fog);
        Assert.False(Camera.main.transform.GetChild(0).GetComponent<ParticleSystem>().isPlaying);
        Player.transform.position += new Vector3(10, 0, 0);
        Find("Manager").GetComponent<CameraPositionController>().ResetCamera();
        Assert.True(Camera.main.GetComponent<SmoothFollow>().enabled);
        // Positions are compared as formatted strings so float noise below the printed precision
        // cannot fail the check; the stored pose follows the player's 10-unit shift in x.
        Assert.Equal(new Vector3(10, 204, -12).ToString(), Camera.main.transform.position.ToString());
        Run(0.1f);
        Assert.True(RenderSettings.fog);
        Assert.True(Camera.main.transform.GetChild(0).GetComponent<ParticleSystem>().isPlaying);
    }
}
