/// <summary>
/// Game data: level types and texts, challenge areas with their scores, coins, timers and arrow targets,
/// and the mission count of every level.
/// </summary>
public static class Constants
{
    /// <summary>
    /// The level type decides which prey GameplayScene spawns in the mission's number; the other
    /// kinds get one each.
    /// </summary>
    public enum LevelType
    {
        /// <summary>
        /// Humans, tagged Human.
        /// </summary>
        HUMAN_KILLING,
        /// <summary>
        /// Sharks, tagged Enemy.
        /// </summary>
        ANIMAL_KILLING,
        /// <summary>
        /// Tropical fish, tagged EatableAnimal.
        /// </summary>
        ANIMAL_EATING,
        /// <summary>
        /// Boats, tagged boat.
        /// </summary>
        BOAT_DESTRUCTION
    }

    /// <summary>
    /// Only a default; StartLevel overwrites it from its level table before each scene build.
    /// </summary>
    public static LevelType currentLevelType = LevelType.HUMAN_KILLING;

    /// <summary>
    /// Marker ChallengeAreaN opens area N.
    /// </summary>
    public enum AreaIDs
    {
        /// <summary>
        /// The IDs start at 1, and the home area's marker in the built scene is ChallengeArea1.
        /// </summary>
        HOME_AREA_ID = 1,
        FOREST_AREA_ID = 2,
        FAIRY_AREA_ID = 3,
        DEEP_SEA_AREA_ID = 4,
        CRYSTAL_AREA_ID = 5
    }

    // Coins given for a completed level.
    public const int CHALLENGE_REWARD = 50;

    /// <summary>
    /// Indexed by level, with 18 texts for levels 0..17, the same range as GameplayScene's level
    /// type table.
    /// </summary>
    public static readonly string[] LEVEL_DESCRIPTION =
    {
        "Hunt the swimmers near the beach. Eat them all!",
        "More people are swimming out to sea. Grab them!",
        "Dive and climb to catch the divers.",
        "The lifeguards are out. Eat every one of them.",
        "Fishing boats are taking your fish. Sink them!",
        "You are hungry. Eat the tropical fish.",
        "Tourists are on the pier. Snap them up.",
        "Sharks have entered your waters. Kill them!",
        "A school of tropical fish swims by. Eat your fill.",
        "Sink the boats that hunt whales.",
        "Surfers are riding the waves. Catch them.",
        "A pack of sharks circles the reef. Fight them off.",
        "Eat the snorkellers by the reef.",
        "Feed on the fish of the deep sea.",
        "Night swimmers are in the bay. Hunt them down.",
        "Eat the fish around the crystal caves.",
        "The beach party is on. Eat the swimmers.",
        "The great sharks are here. Defeat them all!"
    };

    // By level; an empty text means the level has no tutorial.
    public static readonly string[] TUTORIAL_DESCRIPTION =
    {
        "Push the stick forward to swim.",
        "",
        "Hold the up or down button to climb or dive.",
        "Push the stick forward to find the swimmers, then press the trigger button to grab them."
    };

    // [area][challenge]: five challenges an area, areas 0 to 9
    public static readonly int[][] CHALLENGE_SCORES =
    {
        new[] { 50, 75, 100, 125, 150 },
        new[] { 100, 150, 200, 250, 300 },
        new[] { 120, 170, 220, 270, 320 },
        new[] { 140, 190, 240, 290, 340 },
        new[] { 160, 210, 260, 310, 360 },
        new[] { 180, 230, 280, 330, 380 },
        new[] { 200, 250, 300, 350, 400 },
        new[] { 220, 270, 320, 370, 420 },
        new[] { 240, 290, 340, 390, 440 },
        new[] { 260, 310, 360, 410, 460 }
    };

    /// <summary>
    /// Indexed [area][challenge], the same shape as CHALLENGE_SCORES and CHALLENGE_TIMER.
    /// ChallengeManager stores the touched area's ID as the current area, so the home area, ID 1,
    /// would read row 1. Its first challenge gives 20 coins and 100 score with a 60-second timer.
    /// </summary>
    public static readonly int[][] CHALLENGE_COINS =
    {
        new[] { 10, 15, 20, 25, 30 },
        new[] { 20, 30, 40, 50, 60 },
        new[] { 25, 35, 45, 55, 65 },
        new[] { 30, 40, 50, 60, 70 },
        new[] { 35, 45, 55, 65, 75 },
        new[] { 40, 50, 60, 70, 80 },
        new[] { 45, 55, 65, 75, 85 },
        new[] { 50, 60, 70, 80, 90 },
        new[] { 55, 65, 75, 85, 95 },
        new[] { 60, 70, 80, 90, 100 }
    };

    // seconds
    public static readonly int[][] CHALLENGE_TIMER =
    {
        new[] { 60, 60, 90, 90, 120 },
        new[] { 60, 75, 90, 105, 120 },
        new[] { 60, 75, 90, 105, 120 },
        new[] { 75, 90, 105, 120, 135 },
        new[] { 75, 90, 105, 120, 135 },
        new[] { 90, 105, 120, 135, 150 },
        new[] { 90, 105, 120, 135, 150 },
        new[] { 90, 105, 120, 135, 150 },
        new[] { 105, 120, 135, 150, 165 },
        new[] { 105, 120, 135, 150, 165 }
    };

    // names of the objects the hint arrow points at
    public static readonly string[][] ARROW_TARGETS =
    {
        new[] { "Buoy", "Driftwood", "Bottle", "Net", "Barrel" },
        new[] { "Pearl", "Starfish", "Seashell", "Anchor", "TreasureChest" },
        new[] { "Kelp", "SeaUrchin", "Crab", "Lobster", "Octopus" },
        new[] { "FairyShell", "GlowStone", "Seahorse", "Coral", "MagicPearl" },
        new[] { "Lantern", "Squid", "Wreck", "Anglerfish", "SunkenChest" },
        new[] { "BlueCrystal", "RedCrystal", "GreenCrystal", "PurpleCrystal", "CrystalKey" },
        new[] { "Buoy", "Driftwood", "Bottle", "Net", "Barrel" },
        new[] { "Buoy", "Driftwood", "Bottle", "Net", "Barrel" },
        new[] { "Buoy", "Driftwood", "Bottle", "Net", "Barrel" },
        new[] { "Lighthouse", "Pier", "Rowboat", "Surfboard", "Flag" }
    };

    // [episode - 1, level]: how many humans, animals or boats a level asks for
    public static readonly int[,] totalFoodPerLevel =
    {
        { 3, 4, 5, 5, 2, 6, 6, 2, 8, 3, 7, 3, 8, 10, 9, 12, 10, 4 },
        { 4, 5, 6, 6, 3, 7, 7, 3, 9, 4, 8, 4, 9, 11, 10, 13, 11, 5 },
        { 5, 6, 7, 7, 4, 8, 8, 4, 10, 5, 9, 5, 10, 12, 11, 14, 12, 6 }
    };
}

namespace eAdventure.Common { }
