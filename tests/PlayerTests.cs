// The whale's swimming, diving, attacks, health and the tutorial steps.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Covers the whale's control and survival: stick movement and glide, climbing to the surface and
/// its height cap, pitching with the up and down buttons, bites and held attacks, grabbing humans,
/// damage with regrowth and death, and the tutorial prompts per level. Input comes from Stick and
/// named Press handlers; results are read from the player transform, animator flags, health fields
/// and HUD alpha after fixed Run intervals, so the time steps carry the timing rules.
/// </summary>
public class PlayerTests : GameTest
{
    [Fact]
    public void Stick_swims_along_the_facing_glides_four_seconds_after_release_and_turns_without_roll()
    {
        Level(1);
        // A full forward push for 1 s carries the whale 17 to 18 units along z.
        Stick(0, 1);
        Run(1);
        Assert.InRange(Player.transform.position.z, 17f, 18f);
        Stick(0, 0);
        // After release the whale glides to 37–40 units, turns idle and then moves no further.
        Run(5);
        float glided = Player.transform.position.z;
        Assert.InRange(glided, 37f, 40f);
        Assert.True(Anim(Player, "IsIdle"));
        Run(1);
        Assert.Equal(glided, Player.transform.position.z);
        // Pushing right for 1 s yaws about 75 degrees with no roll.
        Stick(1, 0);
        Run(1);
        Assert.InRange(Player.transform.eulerAngles.y, 73f, 77f);
        Assert.Equal(0f, Player.transform.eulerAngles.z, 2);
    }

    [Fact]
    public void Climbing_to_the_water_the_whale_swims_on_the_surface_with_spray_from_the_stick_and_stays_under_240()
    {
        Level(1);
        Press("OnTopButtonDown");
        Run(5);
        Press("OnTopButtonUp");
        // Five seconds of climbing leaves the whale just under the surface at 240.
        Assert.InRange(Player.transform.position.y, 238.01f, 240f);
        Stick(0, 0.55f);
        Run(0.1f);
        ParticleSystem spray = Find("SurfaceWaterEffect").GetComponent<ParticleSystem>();
        Assert.True(Anim(Player, "IsSurfaceLocomotion"));
        Assert.True(spray.isPlaying);
        // At a stick value of 0.55 the spray emits 24 particles a second.
        Assert.Equal(24f, spray.emissionRate);
        Player.transform.position = new Vector3(0, 300, 0);
        Run(0.1f);
        // Placed at 300, the whale is pulled back to 240 within 0.1 s.
        Assert.Equal(240f, Player.transform.position.y, 2);
        Player.transform.position = new Vector3(0, 100, 0);
        Run(0.1f);
        Assert.True(Anim(Player, "IsLocomotion"));
        Assert.False(spray.isPlaying);
    }

    [Fact]
    public void Up_button_pitches_to_its_limit_and_climbs_release_levels_out_and_down_dives()
    {
        Level(1);
        Press("OnTopButtonDown");
        Run(2);
        // Unity reports nose-up pitch as 360 minus the angle, so 328–331 is about 30 degrees up.
        Assert.InRange(Player.transform.eulerAngles.x, 328f, 331f);
        Assert.True(Player.transform.position.y > 215f);
        Press("OnTopButtonUp");
        Assert.True(Anim(Player, "IsIdle"));
        Run(2);
        float pitch = Player.transform.eulerAngles.x;
        // Level pitch can read just above 0 or just below 360, so both sides are accepted.
        Assert.True(pitch < 1.5f || pitch > 358.5f, "pitch " + pitch);
        float height = Player.transform.position.y;
        Press("OnBottomButtonDown");
        Run(2);
        // Diving pitches about 30 degrees down and sinks more than 15 units in 2 s.
        Assert.InRange(Player.transform.eulerAngles.x, 29f, 32f);
        Assert.True(Player.transform.position.y < height - 15f);
    }

    [Fact]
    public void Bite_hits_every_enemy_and_boat_ahead_once_then_waits_for_the_attack_to_end()
    {
        Level(7, 2);
        SharkController shark = Place("Shark", new Vector3(0, 0, 5)).GetComponent<SharkController>();
        GameObject boat = Place("Boat", new Vector3(2, 0, 6));
        Press("OnTriggerPress");
        // One bite hits both the shark at 5 units and the boat 2 to the side, taking each down by
        // one.
        Assert.Equal(4, Health(shark, "npcHealth"));
        Assert.Equal(2, Health(boat.GetComponent<BoatsController>(), "boatHealth"));
        Assert.Equal("Sounds/PLAYERATTACKSOUND", SoundManager.Instance.GetComponents<AudioSource>()[1].clip.name);
        Press("OnTriggerPress");
        Run(1f);
        // A press 1.0 s into the attack is ignored, while one at 1.3 s lands.
        Press("OnTriggerPress");
        Assert.Equal(4, Health(shark, "npcHealth"));
        Run(0.3f);
        Press("OnTriggerPress");
        Assert.Equal(3, Health(shark, "npcHealth"));
    }

    [Fact]
    public void Trigger_button_in_a_human_area_grabs_the_human_into_the_mouth_counts_it_and_removes_it()
    {
        Level(0, 3);
        GameObject human = Place("Human", new Vector3(0, 0, 4));
        GameObject other = GameObject.FindGameObjectsWithTag("Human")[1];
        // A second human stays within 3 units, so the human area stays active after the first is
        // grabbed.
        other.transform.position = Player.transform.position + new Vector3(3, 0, 0);
        Run(0.1f);
        Assert.True(Variables.isHumanArea);
        Assert.Equal(1f, Alpha("TriggerButtonPanel"));
        // Grabbing parents the human to the mouth and counts it, taking the mission from 3 to 2.
        Press("OnTriggerPress");
        Assert.Same(Find("Mouth").transform, human.transform.parent);
        Assert.Equal(2, Variables.currentMissionCount);
        Assert.Equal("2", Label("KillCount"));
        Assert.True(Variables.isHumanArea);
        Assert.Equal(1f, Alpha("TriggerButtonPanel"));
        other.transform.position += new Vector3(50, 0, 0);
        // Once the second human is 50 units away, the area and button clear within 2 s, the
        // grabbed human is destroyed and the radar shows the two left.
        Run(2);
        Assert.False(Variables.isHumanArea);
        Assert.Equal(0f, Alpha("TriggerButtonPanel"));
        Assert.True(human == null);
        Assert.Equal(2, Engine.Drawn.Count(d => d.texture.name == "Radar/Target"));
    }

    [Fact]
    public void Holding_the_attack_button_attacks_again_as_soon_as_the_last_attack_ends_until_released()
    {
        Level(7, 2);
        SharkController shark = Place("Shark", new Vector3(0, 0, 5)).GetComponent<SharkController>();
        Press("OnAttackDown");
        // Holding the button gives hits at 1.2 s, 2.45 s and 3.7 s, about one per 1.25 s attack;
        // releasing stops further hits.
        Run(1.2f);
        Assert.Equal(4, Health(shark, "npcHealth"));
        Run(1.25f);
        Assert.Equal(3, Health(shark, "npcHealth"));
        Run(1.25f);
        Assert.Equal(2, Health(shark, "npcHealth"));
        Press("OnAttackUp");
        Run(3);
        Assert.Equal(2, Health(shark, "npcHealth"));
    }

    [Fact]
    public void Hits_show_and_drain_the_health_bar_health_regrows_and_death_ends_in_the_fail_panel()
    {
        Level(1);
        PlayerController pc = Player.GetComponent<PlayerController>();
        // Health starts at 30 here, so a hit of 4 leaves 26 and shows the bar.
        pc.GetHit(4);
        Assert.Equal(26, Health(pc));
        Assert.Equal(1f, Alpha("PlayerHealthPanel"));
        Run(0.5f);
        // 26 of 30 is about 0.867, which the bar reaches from above within 0.5 s.
        Assert.InRange(Find("PlayerHealthBar").GetComponent<Image>().fillAmount, 0.84f, 0.867f);
        Run(6.5f);
        // Health regrows one point by 7 s, and the bar hides again by 10.2 s.
        Assert.Equal(27, Health(pc));
        Run(3.2f);
        Assert.Equal(0f, Alpha("PlayerHealthPanel"));
        // A hit of 30 from 27 leaves -3, so health is not clamped at zero.
        pc.GetHit(30);
        Assert.True(Variables.isDead);
        Assert.True(Anim(Player, "IsDeath"));
        // The radar is still there at 4.9 s and removed by 5.1 s, when the HUD fades out, time
        // freezes and the fail panel opens.
        Run(4.9f);
        Assert.NotNull(GameObject.FindWithTag("Radar"));
        Run(0.2f);
        Assert.Null(GameObject.FindWithTag("Radar"));
        Assert.Equal(0f, GameObject.FindWithTag("Hud").GetComponent<CanvasGroup>().alpha);
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("LevelFail", Panels());
        Assert.Equal(-3, Health(pc));
    }

    [Fact]
    public void Tutorial_text_shows_and_the_first_forward_push_hides_it_and_is_logged_once()
    {
        Level(0);
        Assert.Equal(1f, Alpha("TutorialPanel"));
        Assert.Equal(Constants.TUTORIAL_DESCRIPTION[0], Label("TutorialText"));
        Stick(0, 1);
        // The tutorial text hides between 0.4 s and 0.6 s after the first forward push.
        Run(0.4f);
        Assert.Equal(1f, Alpha("TutorialPanel"));
        Run(0.2f);
        Assert.Equal(0f, Alpha("TutorialPanel"));
        Level(0);
        Stick(0, 1);
        Run(0.6f);
        // A second load and push still leaves exactly one TutorialStep1 event, and the first-move
        // flag stays cleared.
        Assert.Single(GAManager.Instance.events, "GamePlay:TutorialStep1");
        Assert.False(UserPrefs.isFirstTimeJoystickMove);
    }

    [Fact]
    public void Tutorial_steps_differ_by_level()
    {
        // Level 1 shows no tutorial.
        Level(1);
        Assert.Equal(0f, Alpha("TutorialPanel"));
        Level(3);
        // In level 3 the prompt stays through 1.5 s of pushing and hides by 2.1 s.
        Stick(0, 1);
        Run(1.5f);
        Assert.Equal(1f, Alpha("TutorialPanel"));
        Run(0.6f);
        Assert.Equal(0f, Alpha("TutorialPanel"));
        Level(2);
        Stick(0, 1);
        Run(3);
        Assert.Equal(1f, Alpha("TutorialPanel"));
        // In level 2 the prompt waits for the dive button and hides within 2.1 s of it.
        Press("OnBottomButtonDown");
        Run(2.1f);
        Assert.Equal(0f, Alpha("TutorialPanel"));
    }
}
