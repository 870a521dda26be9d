// The example host's part: builds the gameplay scene "Killer_Whale_Sim2" in code, as the editor's scene
// would hold it (the objects the scripts find by tag and name, with their inspector fields), and starts a
// level as the menu would.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class GameplayScene
{
    /// <summary>
    /// Used both to register the builder and to load the scene, so the two always name the same
    /// scene.
    /// </summary>
    public const string Name = "Killer_Whale_Sim2";
    /// <summary>
    /// The whale's spawn, 40 units below the water surface at 240; the camera is placed relative to
    /// it.
    /// </summary>
    public static readonly Vector3 PlayerStart = new Vector3(0, 200, 0);

    // level types of levels 0..17, as the level panels set them
    static readonly Constants.LevelType[] levelTypes =
    {
        Constants.LevelType.HUMAN_KILLING, Constants.LevelType.HUMAN_KILLING, Constants.LevelType.HUMAN_KILLING,
        Constants.LevelType.HUMAN_KILLING, Constants.LevelType.BOAT_DESTRUCTION, Constants.LevelType.ANIMAL_EATING,
        Constants.LevelType.HUMAN_KILLING, Constants.LevelType.ANIMAL_KILLING, Constants.LevelType.ANIMAL_EATING,
        Constants.LevelType.BOAT_DESTRUCTION, Constants.LevelType.HUMAN_KILLING, Constants.LevelType.ANIMAL_KILLING,
        Constants.LevelType.HUMAN_KILLING, Constants.LevelType.ANIMAL_EATING, Constants.LevelType.HUMAN_KILLING,
        Constants.LevelType.ANIMAL_EATING, Constants.LevelType.HUMAN_KILLING, Constants.LevelType.ANIMAL_KILLING
    };

    /// <summary>
    /// Binds Build to Name, so each later Engine.LoadScene(Name) runs Build; this must happen
    /// before StartLevel loads the scene.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene(Name, Build);
    }

    /// <summary>What the menu does: set the level, its type and mission count, then load the scene.</summary>
    public static void StartLevel(int level)
    {
        // Build reads the level type and mission count, so everything here must be set before
        // LoadScene. levelTypes only covers levels 0..17, and any other level throws.
        UserPrefs.currentLevel = level;
        Constants.currentLevelType = levelTypes[level];
        // Reset runs before the mission count is written, so the reset cannot clear it.
        Variables.Reset();
        // The row is the episode minus one, so the episode must be 1..3. For example, episode 1
        // and level 4 give BOAT_DESTRUCTION with 2 boats.
        Variables.currentMissionCount = Constants.totalFoodPerLevel[UserPrefs.currentEpisode - 1, level];
        // GAMEPLAY opens no panel and only plays the click sound.
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
        Engine.LoadScene(Name);
    }

    /// <summary>
    /// The parent is set with worldPositionStays false, and the position is set afterwards in world
    /// space. A given position is therefore a world position even under a parent, which is how
    /// Route's points get placed.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, string tag = null, Vector3? position = null)
    {
        var g = new GameObject(name);
        if (tag != null) g.tag = tag;
        if (parent != null) g.transform.SetParent(parent, false);
        if (position.HasValue) g.transform.position = position.Value;
        return g;
    }

    /// <summary>
    /// Alpha 0 keeps a panel invisible until something raises it; Program's Alpha reads the same
    /// value by the panel's name.
    /// </summary>
    static CanvasGroup Panel(Transform hud, string name, float alpha)
    {
        CanvasGroup group = Obj(name, hud).AddComponent<CanvasGroup>();
        group.alpha = alpha;
        return group;
    }

    /// <summary>
    /// The new object is named as given and parented to the component's object; the added component
    /// is returned, not the object.
    /// </summary>
    static T Child<T>(Component parent, string name) where T : Component
    {
        return Obj(name, parent.transform).AddComponent<T>();
    }

    /// <summary>
    /// Only the play-on-awake flag is set; everything else keeps the ParticleSystem defaults.
    /// </summary>
    static ParticleSystem Particles(string name, Transform parent, bool playOnAwake)
    {
        ParticleSystem particles = Obj(name, parent).AddComponent<ParticleSystem>();
        particles.playOnAwake = playOnAwake;
        return particles;
    }

    /// <summary>
    /// NPC bodies are kinematic and have no gravity, so only their scripts move them. The rigidbody
    /// still lets their colliders get trigger messages, such as the whale's detection sphere
    /// entering.
    /// </summary>
    static Rigidbody Body(GameObject g)
    {
        Rigidbody body = g.AddComponent<Rigidbody>();
        body.useGravity = false;
        body.isKinematic = true;
        return body;
    }

    /// <summary>
    /// One helper serves both solid shapes and triggers; the caller sets the size or radius on the
    /// returned collider.
    /// </summary>
    static T Collider<T>(GameObject g, bool trigger) where T : Collider
    {
        T shape = g.AddComponent<T>();
        shape.isTrigger = trigger;
        return shape;
    }

    /// <summary>
    /// Each call makes a fresh parent, so every human or boat gets its own route object. The
    /// children are named name+"Point", and the transforms come back in the order the points were
    /// given.
    /// </summary>
    static Transform[] Route(string name, params Vector3[] points)
    {
        GameObject route = Obj(name);
        return Array.ConvertAll(points, p => Obj(name + "Point", route.transform, null, p).transform);
    }

    /// <summary>
    /// The level type and mission count come from StartLevel. The count is raised to at least 1, so
    /// a mission count of 0 still spawns one target.
    /// </summary>
    public static void Build()
    {
        Constants.LevelType type = Constants.currentLevelType;
        int count = Math.Max(1, Variables.currentMissionCount);

        // ChallengeManager finds ArrowDirectionController with FindObjectOfType, so that component
        // only needs to exist somewhere in the scene; here it sits on the manager.
        GameObject manager = Obj("Manager", null, "Manager");
        manager.AddComponent<PauseResume>();
        manager.AddComponent<CameraPositionController>();
        manager.AddComponent<TutorialManager>();
        manager.AddComponent<ChallengeManager>();
        manager.AddComponent<ArrowDirectionController>();
        manager.AddComponent<HideHud>();

        // Program's stick command finds this object by the name "Joystick".
        Obj("Joystick", null, "Joystick").AddComponent<EasyMobileJoystick>();

        // HUD
        GameObject hud = Obj("Hud", null, "Hud");
        // Program's show reports this group's alpha under "hud".
        hud.AddComponent<CanvasGroup>();
        // The objects are named and tagged as the scripts and Program look them up.
        // ChallengeManager and HumanController reach this EventHandler through the "Hud" tag.
        EventHandler events = hud.AddComponent<EventHandler>();
        events.triggerButtonPanel = Panel(hud.transform, "TriggerButtonPanel", 0);
        events.triggerButton = Child<Image>(events.triggerButtonPanel, "TriggerButton");
        // Program's press command sends handler messages to the Hud object, not clicks to this
        // button.
        events.triggerButton.gameObject.AddComponent<Button>();
        events.playerHealthPanel = Panel(hud.transform, "PlayerHealthPanel", 0);
        events.playerHealthBar = Child<Image>(events.playerHealthPanel, "PlayerHealthBar");
        events.enemyHealthPanel = Panel(hud.transform, "EnemyHealthPanel", 0);
        events.enemyHealthBar = Child<Image>(events.enemyHealthPanel, "EnemyHealthBar");
        events.tutorialChallengePanel = Panel(hud.transform, "TutorialPanel", 0);
        events.tutorialDescription = Child<Text>(events.tutorialChallengePanel, "TutorialText");
        events.levelDescriptionPanel = Panel(hud.transform, "LevelDescriptionPanel", 0);
        events.levelDescription = Child<Text>(events.levelDescriptionPanel, "LevelDescription");
        events.killCount = Obj("KillCount", hud.transform).AddComponent<Text>();
        events.bloodyScreen = Panel(hud.transform, "BloodyScreen", 0);
        // The up and down buttons start visible at alpha 1, unlike the other panels, which start
        // at 0.
        events.ButtonUp = Panel(hud.transform, "ButtonUp", 1);
        events.ButtonDown = Panel(hud.transform, "ButtonDown", 1);
        // Tagged and named the same, because Program's show reads the timer by its name.
        Obj("lbl_TimeHUD", hud.transform, "lbl_TimeHUD").AddComponent<Text>();
        GameObject fps = Obj("FPS", hud.transform);
        fps.AddComponent<Text>();
        // The FPS counter shares its object with the Text it writes to.
        fps.AddComponent<CSharpFPS>();

        // the whale
        GameObject player = Obj("Player", null, "Player", PlayerStart);
        player.AddComponent<Animator>();
        // The water trigger's height is laid out around this radius.
        player.AddComponent<CharacterController>().radius = 2f;
        Rigidbody playerBody = player.AddComponent<Rigidbody>();
        playerBody.useGravity = false;
        playerBody.mass = 0.1f;
        playerBody.drag = 2f;
        // Rotation is frozen, so only the player scripts turn the whale and collisions cannot spin
        // it.
        playerBody.constraints = RigidbodyConstraints.FreezeRotation;
        // Not played on awake. Program's show reports "spray" while this system plays and finds it
        // by this exact child name.
        Particles("SurfaceWaterEffect", player.transform, false);
        Particles("Water Fountain Mod", player.transform, true);
        Obj("EmptyBody", player.transform);
        GameObject mouth = Obj("Mouth", player.transform);
        // The mouth sits 3 units ahead of the whale; it is handed to PlayerController, and prey
        // such as humans are held at the mouth transform passed to them when eaten.
        mouth.transform.localPosition = new Vector3(0, 0, 3);
        // HumanController reacts only to colliders with this tag, so humans sense the whale within
        // this 12-unit trigger.
        Collider<SphereCollider>(Obj("PlayerDetectionSphere", player.transform, "PlayerDetectionSphere"), true).radius = 12f;
        GameObject body = Obj("Body", player.transform);
        body.AddComponent<MeshRenderer>();
        body.AddComponent<ComponentHandler>();
        GameObject alignedArrow = Obj("AlignedArrow", player.transform, "AlignedArrow");
        alignedArrow.transform.localPosition = new Vector3(0, 3, 0);
        // Program's show reads the hint arrow from child 0, so ArrowMesh must stay the arrow's
        // first child.
        Obj("ArrowMesh", alignedArrow.transform).AddComponent<MeshRenderer>();
        player.AddComponent<PlayerController>().playerMouth = mouth.transform;
        player.AddComponent<RotatePlayerUpDown>();
        player.AddComponent<PlayerIsOnLandOrWater>();

        // camera
        GameObject cam = Obj("Main Camera", null, "MainCamera", PlayerStart + new Vector3(0, 4, -12));
        cam.AddComponent<Camera>();
        Collider<SphereCollider>(cam, true).radius = 1f;
        Particles("UnderWaterBubbles", cam.transform, false);
        Particles("UnderWaterSpecs", cam.transform, false);
        Transform cameraBody = Obj("CameraBody", cam.transform).transform;
        Transform cameraUp = Obj("CameraBodyUp", cam.transform).transform;
        // The raised camera point is 3 up, 2 back and tilted 20 degrees down; the close-up point
        // is 4 ahead.
        cameraUp.localPosition = new Vector3(0, 3, -2);
        cameraUp.localEulerAngles = new Vector3(20, 0, 0);
        Transform cameraCloseUp = Obj("CameraBodyCloseUp", cam.transform).transform;
        cameraCloseUp.localPosition = new Vector3(0, 0, 4);
        cam.AddComponent<SmoothFollow>();
        cam.AddComponent<GameOverManager>();
        // Matches the water object's height of 240.
        cam.AddComponent<UnderWater>().underwaterLevel = 240;
        CameraCollisionController cameraCollision = cam.AddComponent<CameraCollisionController>();
        cameraCollision.cameraBodyTransform = cameraBody;
        cameraCollision.cameraBodyUpTranform = cameraUp;
        cameraCollision.cameraBodyCloseUpTransform = cameraCloseUp;

        // radar
        Radar radar = Obj("Radar", null, "Radar").AddComponent<Radar>();
        radar.radarBG = Resources.Load<Texture>("Radar/Background");
        radar.blipPlayer = Resources.Load<Texture>("Radar/Player");
        radar.blipFOV = Resources.Load<Texture>("Radar/FOV");
        radar.blipTargets = Resources.Load<Texture>("Radar/Target");
        radar.radarZoom = 1f;
        radar.radarMaxDistance = 150f;
        radar.radarXAdjustRatio = 3f;
        radar.radarYAdjustRatio = 20f;

        // water and terrain
        // the water's trigger lies just above the surface line: the climbing whale (radius 2) touches it, and
        // stops, at a height of 239, above the 238 where it swims on the surface
        GameObject water = Obj("WaterSurface", null, "Water", new Vector3(0, 240, 0));
        BoxCollider waterTrigger = Collider<BoxCollider>(water, true);
        // In world space the box spans y 241..243. A whale at y 239 with radius 2 reaches 241 at
        // the top. Its 2000-wide footprint covers x and z from -1000 to 1000.
        waterTrigger.center = new Vector3(0, 2, 0);
        waterTrigger.size = new Vector3(2000, 2, 2000);
        water.AddComponent<MeshRenderer>();
        water.AddComponent<WaterSurfaceEffect>().waveSpeed = 0.1f;
        // A solid box tagged Terrain, spanning y 180..220 around the whale's depth of 200.
        GameObject rock = Obj("Rock", null, "Terrain", new Vector3(-100, 200, 0));
        Collider<BoxCollider>(rock, false).size = new Vector3(20, 40, 20);

        // animals, humans and boats; the level's own targets as many as its mission asks
        for (int i = 0; i < (type == Constants.LevelType.ANIMAL_KILLING ? count : 1); i++)
        {
            // Sharks are lined up 15 apart on x. Only an ANIMAL_KILLING level spawns the mission
            // count; any other level gets one. For example, episode 1 and level 7 give sharks at x
            // 0 and 15.
            GameObject shark = Obj("Shark", null, "Enemy", new Vector3(i * 15, 200, 80));
            shark.AddComponent<Animator>();
            Body(shark);
            Collider<SphereCollider>(shark, false).radius = 3f;
            shark.AddComponent<SharkController>();
            Obj("Arrow3D", shark.transform);
        }

        // One jellyfish is spawned in every level, whatever the level type.
        GameObject jelly = Obj("JellyFish", null, "Enemy", new Vector3(-20, 200, 15));
        jelly.AddComponent<Animator>();
        Body(jelly);
        Collider<SphereCollider>(jelly, false).radius = 2f;
        jelly.AddComponent<JellyFishController>();

        for (int i = 0; i < (type == Constants.LevelType.HUMAN_KILLING ? count : 1); i++)
        {
            // Humans stand 8 apart on x. For example, episode 1 and level 0 need 3, at x 0, 8 and
            // 16.
            Vector3 start = new Vector3(i * 8, 200, 25);
            GameObject human = Obj("Human", null, "Human", start);
            human.AddComponent<Animator>();
            Body(human);
            Collider<BoxCollider>(human, false).size = new Vector3(0.4f, 1.5f, 0.3f);
            // Each of the seven points lies 10 further on z and 5 further on x, ending at start
            // plus (30, 0, 70).
            human.AddComponent<HumanController>().wayPoints = Route("HumanPath",
                start + new Vector3(0, 0, 10), start + new Vector3(5, 0, 20), start + new Vector3(10, 0, 30), start + new Vector3(15, 0, 40),
                start + new Vector3(20, 0, 50), start + new Vector3(25, 0, 60), start + new Vector3(30, 0, 70));
        }

        for (int i = 0; i < (type == Constants.LevelType.ANIMAL_EATING ? count : 1); i++)
        {
            // Fish are spread 6 apart towards negative x, starting at x -10.
            GameObject fish = Obj("TropicalFish", null, "EatableAnimal", new Vector3(-10 - i * 6, 200, 45));
            fish.AddComponent<Animator>();
            Body(fish);
            Collider<SphereCollider>(fish, false).radius = 1f;
            fish.AddComponent<TropicalController>();
        }

        for (int i = 0; i < (type == Constants.LevelType.BOAT_DESTRUCTION ? count : 1); i++)
        {
            // Boats sit on the surface at y 240, 20 apart from x 30.
            Vector3 start = new Vector3(30 + i * 20, 240, 80);
            GameObject boat = Obj("Boat", null, "boat", start);
            Body(boat);
            Collider<BoxCollider>(boat, false).size = new Vector3(3, 2, 8);
            // A square route with sides of 60 whose last point is the start itself.
            boat.AddComponent<BoatsController>().wayPoints = Route("BoatRoute",
                start + new Vector3(0, 0, 60), start + new Vector3(60, 0, 60), start + new Vector3(60, 0, 0), start);
        }

        // a challenge marker of the home area and the objects its challenges point at; the area holds the
        // whale through the countdown, gliding 21 units after a full-speed entry when the stick hides
        GameObject marker = Obj("ChallengeArea1", null, null, new Vector3(40, 200, 0));
        Collider<SphereCollider>(marker, true).radius = 15f;
        marker.AddComponent<ChallengeAreasController>();
        // ARROW_TARGETS[1][0] names the first target of row 1. Two objects share that name at
        // different places, and a lookup by name returns only one of them.
        Obj(Constants.ARROW_TARGETS[1][0], null, null, new Vector3(80, 200, 40));
        Obj(Constants.ARROW_TARGETS[1][0], null, null, new Vector3(-80, 200, -90));

        // a decoration of the home, with its place at home and its silhouette
        GameObject mirror = Obj("Mirror", null, null, new Vector3(-40, 200, 0));
        // The mirror's home place and its silhouette stand at the same point, (-200, 180, -200).
        Collider<BoxCollider>(mirror, true).size = new Vector3(2, 3, 1);
        mirror.AddComponent<DecorationController>().positionInHome = Obj("MirrorHome", null, null, new Vector3(-200, 180, -200)).transform;
        Obj("Sparkle", mirror.transform);
        Obj("MirrorSilhoutte", null, null, new Vector3(-200, 180, -200));

        // effects
        Obj("ExclamationMark", null, null, new Vector3(40, 206, 0)).AddComponent<ExclamationMarkController>();
        Obj("RotateEffect", null, null, new Vector3(40, 204, 0)).AddComponent<RotateEffect>();
        // The cat is placed 5 units off the mirror's home point, at about the same height.
        GameObject cat = Obj("Cat", null, null, new Vector3(-200, 181, -195));
        Collider<SphereCollider>(cat, false).radius = 0.5f;
        cat.AddComponent<CatRotateScript>();
        GameObject success = Obj("SuccessEffect", null, null, new Vector3(0, 200, 5));
        success.AddComponent<ParticleSystem>();
        success.AddComponent<StopParticles>();
        // The splash sits at the water height of 240.
        GameObject splash = Obj("Splash", null, null, new Vector3(0, 240, 10));
        ParticleSystem splashParticles = Particles("SplashParticles", splash.transform, true);
        // The splash plays once for 1 second, and its particles live for 1 second.
        splashParticles.loop = false;
        splashParticles.duration = 1f;
        splashParticles.startLifetime = 1f;
        splashParticles.gameObject.AddComponent<DestroyChildParticles>();
        Obj("HintArrow").AddComponent<ArrowController>();
    }
}
