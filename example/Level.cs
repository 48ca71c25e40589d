// Level 1 as its scene would build it, every field that the scripts read set as the inspector
// would, and the typed commands that stand for touches and button clicks. Blank objects stand
// for the art. The tests build and play the level through this file too.
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Level
{
    /// <summary>
    /// Length of each stepped frame in seconds before Time.timeScale; Wait and Swipe count in these
    /// steps, so one second of Wait is about 50 steps.
    /// </summary>
    public const float Frame = 0.02f;
    /// <summary>
    /// Set by Build on each load; Do and Show act on whichever player the last build made.
    /// </summary>
    public static SwipeMovement Player;

    /// <summary>
    /// The screen width is set first because Swipe and Do work out touch distances from it.
    /// </summary>
    public static void Begin()
    {
        Screen.width = 1080;
        // LoadLevel removes every existing object and then calls the builder registered here, so
        // each load of level 1 rebuilds the scene from Build.
        Application.levels[1] = Build;
        Application.LoadLevel(1);
    }

    public static void Build()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();

        // Cave segments are 10 long: one every second at Speed 10 keeps the cave closed.
        GameObject cave = Prefab("Cave", "Untagged", Vector3.zero);
        // Each cave segment is removed 12 seconds after it is created.
        cave.AddComponent<DelayedDestroy>().time = 12;
        WorldSpawn world = new GameObject("Cave holder").AddComponent<WorldSpawn>();
        world.MyCaveObject = cave;
        world.Speed = 10;
        world.TimeBetweenSpawns = 1;

        MapGeneration obstacles = new GameObject("Obstacle holder").AddComponent<MapGeneration>();
        // The order matters: tests pick prefabs by index, index 1 being the cube. The sizes are
        // box colliders, the x value giving the width a player can touch.
        obstacles.MyObstacles = new GameObject[] { Obstacle<BoxesPosition>(new Vector3(1, 3, 1)), Obstacle<CubePosition>(Vector3.one),
            Obstacle<HalfCubePosition>(new Vector3(1, 3, 1)), Obstacle<Chains_Position>(new Vector3(1, 3, 1)), Obstacle<LaneRandomizer>(new Vector3(0.5f, 3, 1)) };
        obstacles.Speed = 10;
        // Obstacles begin at 3 seconds and come every 2 seconds; crystals below begin at 1 second
        // and come every second.
        obstacles.StartTime = 3;
        obstacles.TimeBetweenSpawns = 2;

        // 3 wide: a player in the lane next to the crystal's side (x -1 for -1.75, x 1 for 2.7) picks it up.
        GameObject crystal = Prefab("Crystal", "Crystal", new Vector3(3, 3, 1));
        crystal.AddComponent<CrystalPosition>();
        CrystalSpawn crystals = new GameObject("Crystal holder").AddComponent<CrystalSpawn>();
        crystals.MyCrystalObject = crystal;
        crystals.Speed = 10;
        crystals.StartTime = 1;
        crystals.TimeBetweenSpawns = 1;

        // Obstacles that scroll past the player reach this 10 by 10 box at z -3, whose
        // Destroy_Obstacle tag makes DestroyObstacle remove them.
        Solid(new GameObject("Behind the player"), "Destroy_Obstacle", new Vector3(0, 2, -3), new Vector3(10, 10, 1));

        GameObject player = Solid(new GameObject("Player"), "Player", new Vector3(0, 2, 0), new Vector3(0.5f, 0.5f, 0.5f));
        // Do("play") waits out this clip's length, so its 1 second sets how long the start takes.
        player.AddComponent<Animation>().clips.Add(new AnimationState { name = "StartAnimation", length = 1 });
        Player = player.AddComponent<SwipeMovement>();
        Player.Speed = 0.1f;
        Player.MapObject = world.gameObject;
        Player.ObstacleObject = obstacles.gameObject;
        Player.CrystalObject = crystals.gameObject;
        Player.BeginScene = Panel("Begin", true);
        Player.TutorialObject = Panel("Tutorial", false);
        Player.HeadStartObject = Panel("HeadStart", false);
        Player.InGameObject = Panel("InGame", false);
        Player.GameOverObject = Panel("GameOver", false);
        Player.NewBestDistance = Panel("NewBest", false);
        Player.ShieldTexture = Panel("Shield", false);
        // Parented to the player, so it moves with the player and is only shown while the player
        // is active.
        Player.ShieldTexture.transform.parent = player.transform;
        Player.InGameScoreShow = Label("Score");
        Player.DynamiteTapText = Label("Dynamite");
        Player.FreezeTimeText = Label("Freeze");
        Player.InvisableText = Label("Invisable");
        Player.ShieldText = Label("Shields");
        Player.HeadStartText = Label("Head start");
        Player.CurrentScore = Label("Distance");
        Player.HighScoreText = Label("Best");

        CollectCrystals collect = player.AddComponent<CollectCrystals>();
        collect.PowerUpTime = 5;
        collect.HeadStartSpeed = 3;
        // A 4 by 4 box 2 in front of the player, inactive until Dynamite turns it on, so it
        // touches nothing before then.
        collect.DynamiteObject = Solid(Panel("Dynamite", false), "Destroy_Obstacle", new Vector3(0, 2, 2), new Vector3(4, 4, 1));
        collect.DynamiteObject.transform.parent = player.transform;
        player.AddComponent<ADS>();
    }

    /// <summary>
    /// Also used by the tests to drop tagged objects next to the player; the object is returned so
    /// the calls can be chained.
    /// </summary>
    public static GameObject Solid(GameObject go, string tag, Vector3 position, Vector3 size)
    {
        go.tag = tag;
        go.transform.position = position;
        go.AddComponent<Collider>().size = size;
        return go;
    }

    // Kept out of the running level, as a prefab is.
    static GameObject Prefab(string name, string tag, Vector3 size)
    {
        // Once out of Engine.objects, Step neither starts nor updates its scripts and Contacts
        // ignores its collider; Instantiate's copies are new GameObjects and are registered again.
        GameObject go = Solid(new GameObject(name), tag, Vector3.zero, size);
        Engine.objects.Remove(go);
        return go;
    }

    static GameObject Obstacle<T>(Vector3 size) where T : MonoBehaviour, new()
    {
        // Named after the placement script, so a copy is called, for example,
        // "CubePosition(Clone)".
        GameObject go = Prefab(typeof(T).Name, "Obstacle", size);
        go.AddComponent<T>();
        go.AddComponent<DestroyObstacle>();
        return go;
    }

    /// <summary>
    /// An inactive panel gets no Start or Update from Step and is left out of Show.
    /// </summary>
    static GameObject Panel(string name, bool shown)
    {
        GameObject go = new GameObject(name);
        go.SetActive(shown);
        return go;
    }

    static Text Label(string name)
    {
        return new GameObject(name).AddComponent<Text>();
    }

    public static void Wait(float seconds)
    {
        // Always steps whole frames until the sum reaches seconds; the game clock moves Frame
        // times timeScale per step, so at scale 3 one second of Wait is three seconds of game
        // time.
        for (float t = 0; t < seconds; t += Frame) Engine.Step(Frame);
    }

    // Press, drag halfway, drag the rest and release, one frame each.
    public static void Swipe(float dx, float dy)
    {
        // Screen.width / 2 is integer division, giving 540 for both coordinates at 1080.
        Vector3 start = new Vector3(Screen.width / 2, Screen.width / 2, 0), drag = new Vector3(dx, dy, 0);
        Input.mousePosition = start;
        // Step clears both button flags at the end of each frame, so the press and the release
        // each last exactly one frame.
        Input.buttonDown = true;
        Engine.Step(Frame);
        Input.mousePosition = start + drag * 0.5f;
        Engine.Step(Frame);
        Input.mousePosition = start + drag;
        Input.buttonUp = true;
        Engine.Step(Frame);
    }

    public static string Do(string command)
    {
        string[] words = command.Trim().Split(' ');
        float n = 0;
        // A number counts only with exactly two words, parsed in the invariant culture so that
        // "wait 1.5" reads the same in any locale.
        bool number = words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out n);
        // 1080 / 5 gives 216 pixels, a full swipe.
        float swipe = Screen.width / 5;
        switch (words[0])
        {
            case "play":
                // The start animation plays out before the next command.
                Player.StartCoroutine(Player.StartGame());
                // One frame more than the clip, so the start has finished before the next command.
                Wait(Player.GetComponent<Animation>()["StartAnimation"].length + Frame);
                break;
            case "left": Swipe(-swipe, 0); break;
            case "right": Swipe(swipe, 0); break;
            case "up": Swipe(0, swipe); break;
            case "down": Swipe(0, -swipe); break;
            case "tutorialoff": Player.TutorialOff(); break;
            case "shield": Player.Shield(); break;
            case "dynamite": Player.Dynamite(); break;
            case "freeze": Player.Freeze(); break;
            case "invisable": Player.Invisable(); break;
            // The cast drops the fraction, so "headstart 1.9" asks for option 1.
            case "headstart" when number: Player.HeadStart((int)n); break;
            case "restart": Player.Restart(); break;
            case "wait" when number: Wait(n); break;
            // Also reached by "wait" or "headstart" without a valid number; no frame is stepped
            // then.
            default: return "commands: play, left, right, up, down, tutorialoff, shield, dynamite, freeze, invisable, headstart 1|2, restart, wait N";
        }
        // One more frame, so the command's effect is in place before Show reads it.
        Engine.Step(Frame);
        return Show();
    }

    /// <summary>
    /// Builds one status line. A panel is listed by name only if it tests true, which rules out
    /// destroyed ones, and is active together with its parents.
    /// </summary>
    public static string Show()
    {
        string shown = "";
        foreach (GameObject panel in new GameObject[] { Player.BeginScene, Player.TutorialObject, Player.HeadStartObject, Player.InGameObject,
            Player.GameOverObject, Player.NewBestDistance, Player.ShieldTexture })
            if (panel && panel.activeInHierarchy) shown += " " + panel.name;
        return string.Format("slot {0},{1} | {2} | crystals {3} | shields {4} dynamite {5} freeze {6} invisable {7} | shown:{8} | best {9}",
            Player.x, Player.y, Player.InGameScoreShow.text, Player.GetComponent<CollectCrystals>().CrystalAmount, Player.ShieldText.text,
            Player.DynamiteTapText.text, Player.FreezeTimeText.text, Player.InvisableText.text, shown, Player.HighScoreText.text);
    }
}
