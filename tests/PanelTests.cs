// Level complete and its panel, level fail, the pause menu and rate-us, with their rules.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the end-of-level flow and its menus: the level-complete and level-fail orbits, their
/// panels' next, retry, skip and home buttons, the pause menu and the rating prompt. Tests move the
/// game through GameOverManager or by opening a panel prefab directly, then check GameManager
/// state, time scale, saved UserPrefs and the open panels. Unlocks and skips depend on the unlocked
/// level count and coins set beforehand, so the numbers in each test are chosen to land on one
/// branch.
/// </summary>
public class PanelTests : GameTest
{
    /// <summary>
    /// Creates a panel from the uGUIMenus resources and runs one frame so its start-up code has run
    /// before the test clicks anything.
    /// </summary>
    static void Open(string panel)
    {
        Object.Instantiate(Resources.Load("uGUIMenus/" + panel));
        Engine.Frame();
    }

    [Fact]
    public void Level_complete_orbits_the_camera_at_half_speed_adds_the_reward_then_opens_its_panel()
    {
        Level(0);
        // Completion halves the time scale, hands the camera to the orbit and pays the reward at
        // once.
        Camera.main.GetComponent<GameOverManager>().LevelComplete();
        Assert.Equal(0.5f, Time.timeScale);
        Assert.False(Camera.main.GetComponent<SmoothFollow>().enabled);
        Assert.Equal(Constants.CHALLENGE_REWARD, UserPrefs.totalCoins);
        Vector3 before = Camera.main.transform.position;
        float distance = Vector3.Distance(before, Player.transform.position);
        Run(1);
        Assert.True(Vector3.Distance(before, Camera.main.transform.position) > 5f);
        // The camera moves more than 5 units in a second while its distance to the player stays
        // the same to two decimals.
        Assert.Equal(distance, Vector3.Distance(Camera.main.transform.position, Player.transform.position), 2);
        Assert.Equal(GameManager.GameState.CAMERAROTATION, State);
        Run(5);
        Assert.Equal(GameManager.GameState.LEVELCOMPLETE, State);
        Assert.Contains("LevelComplete", Panels());
        Assert.DoesNotContain("RateUsConfirmation", Panels());
        // After about 6 s the panel is open and the game is frozen at timeScale 0.
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void Every_third_completed_level_asks_for_a_rating_first_unless_one_was_given()
    {
        Level(0);
        // With rateCount at 2, this completion is the third, so the rating prompt opens ahead of
        // the complete panel.
        Variables.rateCount = 2;
        Camera.main.GetComponent<GameOverManager>().LevelComplete();
        Run(6);
        // Referrer is filtered out so the order of the two panels can be checked exactly.
        Assert.Equal(new[] { "RateUsConfirmation", "LevelComplete" }, Panels().Where(p => p != "Referrer"));
        // Once a rating has been given, the third completion opens no prompt.
        UserPrefs.isRatesUS = true;
        Variables.rateCount = 2;
        Level(0);
        Camera.main.GetComponent<GameOverManager>().LevelComplete();
        Run(6);
        Assert.DoesNotContain("RateUsConfirmation", Panels());
    }

    [Fact]
    public void Complete_panel_unlocks_the_next_level_and_next_loads_it_with_its_mission()
    {
        Level(0);
        Open("LevelComplete");
        // Completing level 0 raises the unlocked count to 2.
        Assert.Equal(2, UserPrefs.unlockLevelsArrays[0]);
        GameObject oldPlayer = Player;
        Click("btn_Next");
        // The next level's mission count comes from row 0 of totalFoodPerLevel, indexed by the
        // level number.
        Assert.Equal(1, UserPrefs.currentLevel);
        Assert.Equal(Constants.LevelType.HUMAN_KILLING, Constants.currentLevelType);
        Assert.Equal(Constants.totalFoodPerLevel[0, 1], Variables.currentMissionCount);
        Assert.True(oldPlayer == null);
        Assert.NotNull(Player);
        Assert.Equal(GameManager.GameState.GAMEPLAY, State);
        Open("LevelComplete");
        Click("btn_Home");
        Assert.Equal("MenuScene", Application.loadedLevelName);
        Assert.Null(Player);
    }

    [Fact]
    public void Unlock_advances_only_for_the_newest_level_and_not_after_the_last()
    {
        // With 5 unlocked, finishing level 2 leaves the count at 5; only the newest level moves
        // it.
        UserPrefs.unlockLevelsArrays[0] = 5;
        Level(2);
        Open("LevelComplete");
        Assert.Equal(5, UserPrefs.unlockLevelsArrays[0]);
        UserPrefs.unlockLevelsArrays[0] = 18;
        // At 18 unlocked, level 17 is the last of the 18 levels and nothing further opens.
        Level(17);
        Open("LevelComplete");
        Assert.Equal(18, UserPrefs.unlockLevelsArrays[0]);
    }

    [Fact]
    public void Next_after_level_17_goes_to_the_first_level_of_the_next_episode()
    {
        Level(17);
        Open("LevelComplete");
        Click("btn_Next");
        // Episodes are numbered from 1 while their arrays start at 0: episode 2 uses
        // episodeUnlockArray[1] and row 1 of totalFoodPerLevel.
        Assert.Equal(2, UserPrefs.currentEpisode);
        Assert.Equal(0, UserPrefs.currentLevel);
        Assert.True(UserPrefs.episodeUnlockArray[1]);
        Assert.Equal(Constants.totalFoodPerLevel[1, 0], Variables.currentMissionCount);
        Assert.Equal(GameManager.GameState.GAMEPLAY, State);
    }

    [Fact]
    public void Retry_reloads_the_level_from_both_panels()
    {
        Level(3);
        Open("LevelComplete");
        GameObject oldPlayer = Player;
        Click("btn_Retry");
        Assert.True(oldPlayer == null);
        Assert.Equal(3, UserPrefs.currentLevel);
        Assert.Equal(Constants.totalFoodPerLevel[0, 3], Variables.currentMissionCount);
        Open("LevelFail");
        oldPlayer = Player;
        Click("btn_Retry");
        Assert.True(oldPlayer == null);
        Assert.Equal(GameManager.GameState.GAMEPLAY, State);
        // After a retry from the fail panel no panels are left open.
        Assert.Empty(Panels());
    }

    [Fact]
    public void Fail_skip_goes_free_to_an_unlocked_level_else_asks_for_coins()
    {
        UserPrefs.unlockLevelsArrays[0] = 5;
        Level(2);
        Open("LevelFail");
        // Level 3 is already unlocked, so skipping to it is free.
        Click("btn_Next");
        Assert.Equal(3, UserPrefs.currentLevel);
        Assert.Equal(Constants.totalFoodPerLevel[0, 3], Variables.currentMissionCount);
        // Skipping from level 5 with 5 unlocked needs coins: with none the game goes to OUTOFCOINS
        // and closes the fail panel.
        Level(5);
        Open("LevelFail");
        Click("btn_Next");
        Assert.Equal(GameManager.GameState.OUTOFCOINS, State);
        Assert.DoesNotContain("LevelFail", Panels());
        // With 50 coins the skip offer opens instead and the current level stays 5.
        UserPrefs.totalCoins = 50;
        Open("LevelFail");
        Click("btn_Next");
        Assert.Equal(GameManager.GameState.LEVELSKIP, State);
        Assert.Equal(5, UserPrefs.currentLevel);
    }

    [Fact]
    public void Fail_skip_on_the_last_level_offers_the_locked_next_episode()
    {
        UserPrefs.unlockLevelsArrays[0] = 18;
        Level(17);
        Open("LevelFail");
        Click("btn_Next");
        Assert.Equal(GameManager.GameState.LEVELSKIP, State);
        // On the last level the skip offer points at the locked next episode while the current
        // level stays 17.
        Assert.Equal(17, UserPrefs.currentLevel);
    }

    [Fact]
    public void Game_over_manager_fail_orbits_then_opens_the_fail_panel_whose_close_and_home_work()
    {
        Level(0);
        Camera.main.GetComponent<GameOverManager>().LevelFail();
        Assert.True(Anim(Player, "Death"));
        // Failing plays the death animation and disables the land-or-water check.
        Assert.False(Player.GetComponent<PlayerIsOnLandOrWater>().enabled);
        Run(6);
        Assert.Equal(GameManager.GameState.LEVELFAIL, State);
        Assert.Contains("LevelFail", Panels());
        // The analytics event carries the level index, here 0.
        Assert.Contains("GamePlay:LevelFailed0", GAManager.Instance.events);
        Click("btn_Close");
        Assert.DoesNotContain("LevelFail", Panels());
        Open("LevelFail");
        Click("btn_Home");
        Assert.Equal("MenuScene", Application.loadedLevelName);
    }

    [Fact]
    public void Pause_opens_the_exit_panel_and_resume_restart_and_home_do_their_part()
    {
        Level(0, 1);
        Press("OnPauseClick");
        Engine.Frame();
        // Pausing freezes time, opens the exit panel, requests an ad and dims the sub-menu to 0.6
        // alpha.
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("LevelExit", Panels());
        Assert.Equal(GameManager.GameState.PAUSEMENU, State);
        Assert.Contains("ad", AdsManager.Instance.requests);
        Assert.Equal(0.6f, SubMenuManager.Instance.GetComponent<CanvasGroup>().alpha);
        Click("btn_Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain("LevelExit", Panels());
        Assert.Equal(GameManager.GameState.GAMEPLAY, State);
        Press("OnPauseClick");
        Engine.Frame();
        GameObject oldPlayer = Player;
        Click("btn_Restart");
        Assert.True(oldPlayer == null);
        // Restart reloads the level with its mission count reset.
        Assert.Equal(Constants.totalFoodPerLevel[0, 0], Variables.currentMissionCount);
        Press("OnPauseClick");
        Engine.Frame();
        Click("btn_Home");
        Assert.Equal("MenuScene", Application.loadedLevelName);
    }

    [Fact]
    public void A_star_under_the_paused_level_complete_panel_lights_the_stars_up_to_it_and_rates_half_a_second_later()
    {
        Level(0);
        Variables.rateCount = 2;
        Camera.main.GetComponent<GameOverManager>().LevelComplete();
        Run(6);
        // The complete panel has frozen time, yet the star and its delayed rating below still
        // work.
        Assert.Equal(0f, Time.timeScale);
        Click("btn_Star3");
        // Choosing star 3 turns on toggles 1 to 3 and leaves 4 and 5 off.
        Assert.Equal(new[] { true, true, true, false, false }, Enumerable.Range(1, 5).Select(i => Find("Image" + i).GetComponent<UnityEngine.UI.Toggle>().isOn));
        Run(0.4f);
        // The rating link opens between 0.4 s and 0.6 s after the click.
        Assert.Empty(Engine.OpenedUrls);
        Run(0.2f);
        Assert.Single(Engine.OpenedUrls);
        Assert.Contains("RateUS:Rate", GAManager.Instance.events);
        Assert.DoesNotContain("RateUsConfirmation", Panels());
        // Reloading shows the rating flag was saved.
        UserPrefs.Load();
        Assert.True(UserPrefs.isRatesUS);
        Open("RateUsConfirmation");
        Click("btn_Cancel");
        Assert.DoesNotContain("RateUsConfirmation", Panels());
        // Cancel closes the prompt without opening another link.
        Assert.Single(Engine.OpenedUrls);
    }

    [Fact]
    public void Never_closes_the_rating_for_good()
    {
        Level(0);
        Open("RateUsConfirmation");
        Click("btn_Never");
        Assert.DoesNotContain("RateUsConfirmation", Panels());
        Assert.True(UserPrefs.isRatesUS);
        Assert.Empty(Engine.OpenedUrls);
    }

    [Fact]
    public void Every_level_panel_gives_a_level_the_same_type()
    {
        // Expected LevelType ordinal for each of the 18 levels of episode 1.
        var expected = new[] { 0, 0, 0, 0, 3, 2, 0, 1, 2, 3, 0, 1, 0, 2, 0, 2, 0, 1 };
        foreach (System.Type listener in new[] { typeof(LevelCompleteListener), typeof(LevelFailListener), typeof(LevelExitListener) })
        {
            Component panel = new GameObject().AddComponent(listener);
            for (int level = 0; level < 18; level++)
            {
                UserPrefs.currentLevel = level;
                // setMissionType is invoked by name on each listener, so all three panels must map
                // every level to the same type and mission count.
                Call(panel, "setMissionType");
                Assert.Equal((Constants.LevelType)expected[level], Constants.currentLevelType);
                Assert.Equal(Constants.totalFoodPerLevel[0, level], Variables.currentMissionCount);
            }
        }
    }
}
