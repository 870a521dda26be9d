// The shark, the jellyfish, and the humans, tropical fish and boats with their missions.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks the creatures of a level: the shark's waking, chasing, periodic bite and death; the
/// jellyfish drift and its sting; and the movement of humans, tropical fish and boats. Each kill or
/// eaten prey is traced through Variables.currentMissionCount, the KillCount label and the game
/// state, which turns to CAMERAROTATION when the mission count reaches zero. The tests use level
/// types whose prey differ, so the same action counts in one level and not in another.
/// </summary>
public class NpcTests : GameTest
{
    [Fact]
    public void Shark_wakes_chases_bites_every_four_seconds_and_dies_after_five_bites()
    {
        Level(7, 2);
        // Placed 13 units ahead, the shark becomes active within 0.1 s and closes to under 7 units
        // within a further second.
        GameObject shark = Place("Shark", new Vector3(0, 0, 13));
        PlayerController pc = Player.GetComponent<PlayerController>();
        Run(0.1f);
        Assert.True(shark.GetComponent<SharkController>().isActive);
        Run(1);
        Assert.True(Vector3.Distance(shark.transform.position, Player.transform.position) < 7f);
        Assert.Equal(30, Health(pc));
        // The first bite lands between 1.1 s and 4.1 s after placement, taking 4 of the whale's 30
        // health.
        Run(3);
        Assert.Equal(26, Health(pc));
        Assert.True(Alpha("BloodyScreen") > 0.5f);
        // A bite lands between 7.9 s and 8.1 s, four seconds after the one at about 4 s.
        Run(3.8f);
        int health = Health(pc);
        Run(0.2f);
        Assert.Equal(health - 4, Health(pc));
        for (int i = 0; i < 5; i++)
        {
            Press("OnTriggerPress");
            // Presses spaced 1.3 s apart each land, as the bite needs about 1.25 s to finish
            // before another is accepted.
            Run(1.3f);
        }
        Assert.True(Anim(shark, "IsDeath"));
        // The kill takes the mission count from 2 to 1, the game stays in GAMEPLAY because prey
        // remains, and the shark object is gone within 4 s.
        Assert.Equal(1, Variables.currentMissionCount);
        Assert.Equal("1", Label("KillCount"));
        Assert.Equal(0f, Alpha("EnemyHealthPanel"));
        Assert.Equal(GameManager.GameState.GAMEPLAY, State);
        Run(4);
        Assert.True(shark == null);
    }

    [Fact]
    public void Last_shark_killed_in_an_animal_killing_level_completes_it_and_bites_spill_blood()
    {
        Level(7, 1);
        SharkController shark = Place("Shark", new Vector3(0, 0, 5)).GetComponent<SharkController>();
        // Each non-lethal hit spawns one blood effect, giving four.
        for (int i = 0; i < 4; i++) shark.getHit(1);
        Assert.Equal(4, Object.FindObjectsOfType<DestroyParticles>().Length);
        Assert.Equal(GameManager.GameState.GAMEPLAY, State);
        shark.getHit(1);
        Assert.Equal(0, Variables.killCount);
        // With only one shark required, the fifth hit ends the mission and starts the
        // level-complete camera orbit.
        Assert.Equal(GameManager.GameState.CAMERAROTATION, State);
    }

    [Fact]
    public void Jellyfish_drifts_while_the_whale_is_near_and_its_touch_costs_three_and_pushes_back()
    {
        Level(1);
        GameObject jelly = Place("JellyFish", new Vector3(0, 0, 20));
        // At 20 units the jellyfish stays at y 200.
        Run(1);
        Assert.Equal(200f, jelly.transform.position.y);
        Place("JellyFish", new Vector3(0, 0, 10));
        Run(1);
        float drifted = jelly.transform.position.y;
        Assert.True(drifted > 200.1f);
        // With timeScale at 0 the drift stops, so it advances by scaled time.
        Time.timeScale = 0;
        Run(1);
        Assert.Equal(drifted, jelly.transform.position.y);
        Time.timeScale = 1;
        // A jellyfish at 3.5 units stings the whale for 3, from 30 to 27, and pushes it back past
        // z = -2.
        Place("JellyFish", new Vector3(0, 0, 3.5f));
        Run(0.5f);
        Assert.Equal(27, Health(Player.GetComponent<PlayerController>()));
        Assert.True(Player.transform.position.z < -2f);
    }

    [Fact]
    public void Humans_fish_and_boats_move_and_only_the_level_types_prey_counts_down_its_mission()
    {
        // Level 4 has boats as its prey, so grabbing a fish leaves the mission count at 1 and
        // three boat hits finish the level.
        Level(4, 1);
        Vector3 human = Find("Human").transform.position, boat = Find("Boat").transform.position;
        GameObject fish = Find("TropicalFish");
        Vector3 fishStart = fish.transform.position;
        Run(1);
        Assert.True(Vector3.Distance(human, Find("Human").transform.position) > 1.5f);
        Assert.True(Vector3.Distance(boat, Find("Boat").transform.position) > 4f);
        Assert.True(Vector3.Distance(fishStart, fish.transform.position) > 2f);
        // at the end of its seven-point path the human stands idle
        HumanController walker = Find("Human").GetComponent<HumanController>();
        // Every waypoint is moved half a unit ahead, so the walker reaches the end of its path
        // within 0.3 s and turns idle.
        foreach (Transform point in walker.wayPoints) point.position = walker.transform.position + new Vector3(0, 0, 0.5f);
        Run(0.3f);
        Assert.True(Anim(walker.gameObject, "IsIdle"));
        Place("TropicalFish", new Vector3(0, 0, 4));
        Run(0.1f);
        Assert.True(Variables.isEatableFishArea);
        Press("OnTriggerPress");
        Assert.Same(Find("Mouth").transform, fish.transform.parent);
        Assert.Equal(1, Variables.currentMissionCount);
        BoatsController boatController = Find("Boat").GetComponent<BoatsController>();
        for (int i = 0; i < 3; i++) boatController.GetHit();
        Assert.Equal(0, Variables.currentMissionCount);
        Assert.Equal(GameManager.GameState.CAMERAROTATION, State);
        float y = boatController.transform.position.y;
        Run(1);
        // The destroyed boat sinks by more than half a unit within a second.
        Assert.True(boatController.transform.position.y < y - 0.5f);
    }

    [Fact]
    public void Eaten_fish_count_down_an_animal_eating_level_and_a_fish_left_in_range_keeps_the_grab()
    {
        // In this fish-eating level with three fish, one bite takes the count from 3 to 2.
        Level(5, 3);
        GameObject[] fish = GameObject.FindGameObjectsWithTag("EatableAnimal");
        fish[0].transform.position = Player.transform.position + new Vector3(0, 0, 4);
        fish[1].transform.position = Player.transform.position + new Vector3(1, 0, 3);
        Run(0.1f);
        Press("OnTriggerPress");
        Assert.Equal(2, Variables.currentMissionCount);
        Assert.Equal("2", Label("KillCount"));
        // A second fish still in range keeps the eatable flag set and the trigger button shown.
        Assert.True(Variables.isEatableFishArea);
        Assert.Equal(1f, Alpha("TriggerButtonPanel"));
    }
}
