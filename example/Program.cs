// The example host: builds the gameplay scene, starts the saved level and reads commands from standard
// input, one a line, running frames between them. "help" lists the commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Printed as it stands by the help command.
    /// </summary>
    const string Help =
        "stick <x> <y>          move the joystick (-1..1 each); stick 0 0 releases it\n" +
        "press <handler>        a HUD button: OnTriggerPress, OnGrabClick, OnAttackDown, OnAttackUp, OnTopButtonDown,\n" +
        "                       OnTopButtonUp, OnBottomButtonDown, OnBottomButtonUp, OnPauseClick, OnCameraBtnClick, OnResetClick\n" +
        "click <button>         click a panel button by its object's name (btn_Resume, btn_Retry, btn_Next, ...)\n" +
        "send <object> <method> send a message to an object, as the scene or the engine would\n" +
        "wait <seconds>         let the game run\n" +
        "level <n>              start level n (0..17) as the menu does\n" +
        "show                   print what the scene shows\n" +
        "help, quit";

    /// <summary>
    /// The number of Engine.Logs entries already printed; PrintNewLogs moves it forward.
    /// </summary>
    static int shownLogs;

    public static void Main(string[] args)
    {
        // Registration must come first, because StartLevel loads the scene by name.
        GameplayScene.Register();
        GameplayScene.StartLevel(UserPrefs.currentLevel);
        Console.WriteLine("Level " + UserPrefs.currentLevel + " of episode " + UserPrefs.currentEpisode + " loaded. Type help for the commands.");
        string line;
        // Runs until the end of input. Blank lines and lines starting with # are skipped, so a
        // command script can hold comments.
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            if (line == "quit") break;
            // Any exception from a command is printed as its message and the loop goes on. Logs
            // are printed after each command, whether it failed or not.
            try { Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
            catch (Exception e) { Console.WriteLine("  " + e.Message); }
            PrintNewLogs();
        }
    }

    static void Run(string[] words)
    {
        // Null when the command has only one word.
        string arg = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            case "help": Console.WriteLine(Help); return;
            case "stick":
                EasyMobileJoystick stick = Find("Joystick").GetComponent<EasyMobileJoystick>();
                // A disabled joystick refuses input. Otherwise the position is set without
                // clamping, and one frame runs so the scripts see the move.
                if (!stick.enabled) { Console.WriteLine("  the joystick is locked"); return; }
                stick.position = new Vector2(Number(words, 1), Number(words, 2));
                Engine.Frame();
                return;
            // The handler name becomes a message to the Hud object, so a misspelt name reaches no
            // method.
            case "press": Find("Hud").SendMessage(arg); Engine.Frame(); return;
            case "click":
                Button button = Find(arg).GetComponent<Button>();
                // The object must carry a Button; a plain panel is rejected here.
                if (button == null) throw new ArgumentException(arg + " is not a button");
                button.Click();
                Engine.Frame();
                return;
            case "send":
                if (words.Length < 3) throw new ArgumentException("send <object> <method>");
                Find(arg).SendMessage(words[2]);
                Engine.Frame();
                return;
            case "wait": Engine.Run(Number(words, 1)); return;
            // The number is truncated, so "level 4.7" starts level 4.
            case "level": GameplayScene.StartLevel((int)Number(words, 1)); Engine.Frame(); return;
            case "show": Show(); return;
            default: throw new ArgumentException("unknown command " + words[0] + "; try help");
        }
    }

    /// <summary>
    /// Parsing uses the invariant culture, so "0.5" reads the same in any locale. A missing word or
    /// an unreadable number throws an error naming the command.
    /// </summary>
    static float Number(string[] words, int index)
    {
        float value;
        if (words.Length <= index || !float.TryParse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            throw new ArgumentException(words[0] + " needs a number");
        return value;
    }

    /// <summary>
    /// GameObject.Find only returns active objects, which the error message says.
    /// </summary>
    static GameObject Find(string name)
    {
        GameObject found = GameObject.Find(name);
        if (found == null) throw new ArgumentException("no active object named " + name);
        return found;
    }

    /// <summary>
    /// Each type is searched with DeclaredOnly while walking up the base types, so private fields
    /// declared on a base class are also found. Null is returned when no type declares the field.
    /// </summary>
    static object Peek(object target, string field)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (f != null) return f.GetValue(target);
        }
        return null;
    }

    /// <summary>
    /// Gives "-" for a missing object and a two-decimal alpha otherwise; the object needs a
    /// CanvasGroup.
    /// </summary>
    static string Alpha(string name)
    {
        GameObject g = GameObject.Find(name);
        return g == null ? "-" : g.GetComponent<CanvasGroup>().alpha.ToString("F2", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Gives "-" for a missing object and the quoted text otherwise; the object needs a Text.
    /// </summary>
    static string Label(string name)
    {
        GameObject g = GameObject.Find(name);
        return g == null ? "-" : "\"" + g.GetComponent<Text>().text + "\"";
    }

    static void Show()
    {
        Console.WriteLine("  time " + Time.time.ToString("F2", CultureInfo.InvariantCulture) + " s, time scale " + Time.timeScale
            + ", scene " + Application.loadedLevelName + ", state " + SingeltonBase<GameManager>.Instance.GetCurrentGameState());
        Console.WriteLine("  level " + UserPrefs.currentLevel + " episode " + UserPrefs.currentEpisode + " " + Constants.currentLevelType
            + ", mission left " + Variables.currentMissionCount + ", unlocked " + string.Join("/", UserPrefs.unlockLevelsArrays)
            + ", coins " + UserPrefs.totalCoins + ", score " + UserPrefs.totalScore + ", camera setting " + UserPrefs.currentCameraControl);
        GameObject player = GameObject.FindWithTag("Player");
        if (player != null)
        {
            PlayerController pc = player.GetComponent<PlayerController>();
            // PlayerController keeps its health in a non-public field, so it is read by
            // reflection.
            PlayerHealth health = (PlayerHealth)Peek(pc, "playerHealth");
            Animator anim = player.GetComponent<Animator>();
            // The first name whose "Is" bool is set wins, in this order, and "-" is shown when
            // none is set.
            string state = new[] { "Idle", "Locomotion", "SurfaceLocomotion", "BiteAttack", "GrabAttack", "Death" }.FirstOrDefault(a => anim.GetBool("Is" + a)) ?? "-";
            Console.WriteLine("  whale at " + player.transform.position + " angles " + player.transform.eulerAngles + ", health "
                + (health == null ? "-" : health.getCurrentHealth() + "/" + health.getTotalHealth()) + ", animation " + state
                + (player.transform.Find("SurfaceWaterEffect").GetComponent<ParticleSystem>().isPlaying ? ", spray" : "")
                + (Variables.isDead ? ", dead" : "") + (Variables.isHumanArea || Variables.isEatableFishArea ? ", prey in range" : ""));
        }
        Console.WriteLine("  hud: description " + Alpha("LevelDescriptionPanel") + " " + Label("LevelDescription") + ", tutorial " + Alpha("TutorialPanel")
            + " " + Label("TutorialText") + ", kill count " + Label("KillCount") + ", timer " + Label("lbl_TimeHUD") + ", " + Label("FPS"));
        Console.WriteLine("  hud: trigger button " + Alpha("TriggerButtonPanel") + ", health bar " + Alpha("PlayerHealthPanel")
            + ", enemy bar " + Alpha("EnemyHealthPanel") + ", blood " + Alpha("BloodyScreen") + ", up/down buttons " + Alpha("ButtonUp")
            + ", hud " + Alpha("Hud"));
        // Instantiated prefabs get "(Clone)" appended to their names. Root objects with that
        // suffix are the panels GameManager opened.
        string[] panels = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null && t.name.EndsWith("(Clone)")).Select(t => t.name).ToArray();
        Console.WriteLine("  panels: " + (panels.Length == 0 ? "none" : string.Join(", ", panels)));
        // These are the tags GameplayScene gives the sharks and the jellyfish, the humans, the
        // fish and the boats.
        string[] npcs = new[] { "Enemy", "Human", "EatableAnimal", "boat" }.SelectMany(GameObject.FindGameObjectsWithTag)
            .Select(g => g.name + " " + g.transform.position).ToArray();
        Console.WriteLine("  npcs: " + string.Join(", ", npcs));
        Console.WriteLine("  radar: " + Engine.Drawn.Count + " textures drawn, " + Engine.Drawn.Count(d => d.texture.name == "Radar/Target") + " target blips");
        GameObject arrow = GameObject.FindWithTag("AlignedArrow");
        if (arrow != null)
            Console.WriteLine("  hint arrow: " + (arrow.transform.GetChild(0).GetComponent<MeshRenderer>().enabled ? "shown" : "hidden")
                + ", facing " + arrow.transform.forward);
        AudioSource[] sound = SingeltonBase<SoundManager>.Instance.GetComponents<AudioSource>();
        // Source 0 is read as the music and source 1 as the last effect, so SoundManager needs at
        // least two AudioSources.
        Console.WriteLine("  sound: music " + Clip(sound[0]) + (sound[0].mute ? " muted" : "") + ", last effect " + Clip(sound[1]));
        GameObject cam = GameObject.FindWithTag("MainCamera");
        if (cam != null)
            Console.WriteLine("  camera at " + cam.transform.position + ", fog " + RenderSettings.fog + ", follows " + cam.GetComponent<SmoothFollow>().enabled);
    }

    static string Clip(AudioSource source)
    {
        return source.clip == null ? "none" : source.clip.name;
    }

    /// <summary>
    /// Prints only the entries not yet shown. If the log list has shrunk, the counter is pulled
    /// down to its length. For example, 5 shown and 2 remaining gives a count of 2, so the next new
    /// entry, at index 2, gets printed.
    /// </summary>
    static void PrintNewLogs()
    {
        for (; shownLogs < Engine.Logs.Count; shownLogs++) Console.WriteLine("  log: " + Engine.Logs[shownLogs]);
        if (shownLogs > Engine.Logs.Count) shownLogs = Engine.Logs.Count;
    }
}
