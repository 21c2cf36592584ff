// Entry point: does Unity's part for the game's scripts on the stand-in engine. It builds the scenes that
// the scripts load by name, with the objects they use, runs the frame loop and passes typed keys.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Set by Application.quitting. Main checks it before reading each line and between frames, so
    /// a quit in the middle of "D 40" ends the run without the remaining frames.
    /// </summary>
    private static bool quit;

    // One command a line: "D 40" holds a key for 40 frames, "Space", "wait 50", "click Continue"
    public static void Main()
    {
        // Scenes must be registered before the first load. Engine.Frame builds only a name it
        // finds in SceneManager.scenes, and an unknown name leaves an empty scene.
        AddScenes();
        Application.quitting += () => quit = true;
        // LoadScene only records the name. The Frame below runs the empty scene and builds Menu at
        // its end, so Menu's scripts get Awake and Start at the start of the first command's
        // frame.
        SceneManager.LoadScene("Menu");
        Engine.Frame();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so a blank line or a line of spaces gives no words and is
            // skipped without running a frame.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            // The second word is a frame count, except after "click", where it is a button name:
            // "D 40" gives 40, while "Space" and "click Continue" give 1. A count that is not a
            // number makes int.Parse throw.
            int frames = words.Length > 1 && words[0] != "click" ? int.Parse(words[1]) : 1;
            if (words[0] == "click")
            {
                // Find sees only objects that are active in the hierarchy. The buttons are
                // children of PauseMenu, so they can be clicked only while that menu is shown;
                // otherwise the command just runs its frame.
                GameObject.Find(words[1])?.GetComponent<Button>().onClick.Invoke();
            }
            else if (words[0] != "wait")
            {
                // Any first word other than click and wait must name a KeyCode, or Enum.Parse
                // throws. The key counts as down only in the first frame, since Input.EndFrame
                // clears that set, and as held in all of the frames.
                Input.Press(Enum.Parse<KeyCode>(words[0]));
            }
            for (int i = 0; i < frames && !quit; i++)
            {
                Engine.Frame();
            }
            // wait and click are not keys, hence TryParse. Releasing after the frames means
            // GetKeyUp is seen in the first frame of the next command.
            if (Enum.TryParse(words[0], out KeyCode key))
            {
                Input.Release(key);
            }
            Console.WriteLine(State());
        }
    }

    /// <summary>
    /// Builds one line of what can be seen: the scene, the player's position to one decimal, the
    /// death counter's text, whether the pause menu is shown and which music plays, e.g. "scene
    /// Menu, player (0.0, 0.0), paused False, music BGM1". A part whose object is missing is left
    /// out, as the player is in Win.
    /// </summary>
    private static string State()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        Text deaths = GameObject.Find("DeathTime")?.GetComponent<Text>();
        // Music is read from the copies, whose names end in "(Clone)". The sound objects that
        // Sounds builds are inactive and are never found. "== true" turns a missing copy's null
        // into false.
        string music = string.Join(" ", new[] { "BGM1", "BGM2", "BGM3" }
            .Where(bgm => GameObject.Find(bgm + "(Clone)")?.GetComponent<AudioSource>().isPlaying == true));
        // PauseMenu is found only while it is active, so "paused" is True just while the menu
        // shows.
        return "scene " + SceneManager.GetActiveScene().name
            + (player == null ? "" : $", player ({player.transform.position.x:0.0}, {player.transform.position.y:0.0})")
            + (deaths == null ? "" : ", deaths " + deaths.text)
            + ", paused " + (GameObject.Find("PauseMenu") != null) + ", music " + music;
    }

    /// <summary>
    /// Each builder runs at the end of the frame that loads its scene, after the old scene's unkept
    /// root objects are removed. Registering again replaces the builder, so calling this more than
    /// once is harmless.
    /// </summary>
    public static void AddScenes()
    {
        SceneManager.AddScene("Menu", () =>
        {
            Stage(10);
            // Start sits right of the player at x 3 and exit sits left at x -3. The tests expect
            // touching start to load BeforeStart and touching exit to quit.
            Box("start", "Untagged", 3, 0.5f, 1, 2, true).AddComponent<start>();
            Box("exit", "Untagged", -3, 0.5f, 1, 2, true).AddComponent<exit>();
        });
        SceneManager.AddScene("BeforeStart", () =>
        {
            Stage(10);
            // The door leads to whatever scene name nextScene holds. The tests expect the player
            // touching it to load Level1.
            Box("Door", "Untagged", 3, 0.5f, 1, 2, true).AddComponent<ChangeSence>().nextScene = "Level1";
        });
        SceneManager.AddScene("Level1", Level1);
        SceneManager.AddScene("Win", Win);
    }

    // The AudioManager with its sound prefabs, the player and its ground
    public static GameObject Stage(float groundWidth)
    {
        Sounds();
        // The centre is placed so that the left edge is always at -5: width 10 spans -5 to 5, and
        // width 11 spans -5 to 6. The top is at -0.5.
        Box("Ground", "Ground", groundWidth / 2 - 5, -1, groundWidth, 1, false);
        // A 1 by 1 body at the origin has its bottom at -0.5, on the ground's top, so it starts
        // out standing.
        GameObject player = Body("Player", "Player", 0, 0);
        player.AddComponent<PlayerMovement>();
        return player;
    }

    public static void Sounds()
    {
        // Each sound becomes an inactive prefab with an AudioSource. Reflection stores it in the
        // AudioManager field of the same name, so a name with no such public field makes GetField
        // return null and SetValue throw.
        AudioManager audio = new GameObject("AudioManager").AddComponent<AudioManager>();
        foreach (string sound in new[] { "ClickSound", "DeathSound", "JumpSound", "LaughSound", "BGM1", "BGM2", "BGM3" })
        {
            GameObject prefab = new GameObject(sound);
            prefab.AddComponent<AudioSource>();
            prefab.AddComponent<DontDestoryThis>();
            typeof(AudioManager).GetField(sound).SetValue(audio, Prefab(prefab));
        }
    }

    public static GameObject Box(string name, string tag, float x, float y, float width, float height, bool trigger)
    {
        // The position is the box's centre, and the collider spans width by height around it. A
        // trigger is never stood on; a solid box without a body is ground for falling bodies.
        GameObject box = new GameObject(name) { tag = tag };
        box.transform.position = new Vector3(x, y, 0);
        Collider2D collider = box.AddComponent<Collider2D>();
        collider.size = new Vector2(width, height);
        collider.isTrigger = trigger;
        return box;
    }

    public static GameObject Body(string name, string tag, float x, float y)
    {
        // Bodies are always 1 by 1 and solid, but because they have a Rigidbody2D they are never
        // ground for others.
        GameObject body = Box(name, tag, x, y, 1, 1, false);
        body.AddComponent<Rigidbody2D>();
        return body;
    }

    // An inactive object is a prefab: it gets no messages, and its copies are active
    public static GameObject Prefab(GameObject original)
    {
        // The same object comes back, only deactivated. It stays in the scene but gets no
        // messages, and Find does not see it.
        original.SetActive(false);
        return original;
    }

    // Ground from -5 to 6, a river that the boat crosses to a riverbank, and ground again from 13 to 31
    private static void Level1()
    {
        // Width 11 makes the first ground run from -5 to 6.
        GameObject player = Stage(11);
        // A marker one unit above the player. Setting the parent after the position keeps it
        // there, and from then on it moves with the player. The tests expect it to blink and then
        // go away.
        GameObject marker = new GameObject("PlayerTag");
        marker.transform.position = new Vector3(0, 1, 0);
        marker.transform.parent = player.transform;
        marker.AddComponent<SpriteRenderer>();
        marker.AddComponent<PlayerTag>();
        // Centre 22 and width 18 give the second ground from 13 to 31.
        Box("Ground", "Ground", 22, -1, 18, 1, false);
        // The boat is solid and has no body, so the player can stand on its top at -0.5. The tests
        // expect it to carry a rider from x 7 to about 12.
        Box("Boat", "Boat", 7, -1, 2, 1, false).AddComponent<BoatMove>();
        Box("Riverbank", "Riverbank", 13.5f, -1, 1, 1, true);
        Box("Trap", "Untagged", -4, 0, 1, 1, true).AddComponent<TrapCtrl>();
        Box("Trampoline", "Untagged", 17, 0, 1, 1, true).AddComponent<Trampoline>();
        // The ClonePlayer prefab is tagged Clone. The tests expect touching this box at x 2 to
        // make two copies at x 2, and only once.
        Box("CreatDouble", "Untagged", 2, 0, 1, 1, true).AddComponent<CreatDouble>().clonePlayer = Prefab(Body("ClonePlayer", "Clone", 0, 0));
        Box("Door", "Untagged", 28, 0.5f, 1, 2, true).AddComponent<ChangeSence>().nextScene = "Win";

        // The crowd walks on a ledge of its own, left of the trap, and falls off it
        Box("Ground", "Ground", -10, -1, 4, 1, false);
        // The crowd stands at -10 over its ledge, which spans -12 to -8. The tests expect about
        // eight to ten copies of the two prefabs within one second.
        CreatNPC crowd = new GameObject("CreatNPC").AddComponent<CreatNPC>();
        crowd.transform.position = new Vector3(-10, 0, 0);
        crowd.CloneType1 = Prefab(Body("CloneType1", "Clone", 0, 0));
        crowd.CloneType1.AddComponent<Type1Move>();
        crowd.CloneType2 = Prefab(Body("CloneType2", "Clone", 0, 0));
        crowd.CloneType2.AddComponent<Type2Move>();

        // z -10 keeps the camera in front of the scene. The tests expect it to follow the player's
        // x and to stop short of following a player at 30; rEdge is the only edge set here.
        GameObject camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        CameraMove follow = camera.AddComponent<CameraMove>();
        follow.Player = player;
        follow.backGround = new GameObject("Background");
        follow.rEdge = 24;

        UIManager ui = new GameObject("UIManager").AddComponent<UIManager>();
        ui.printDeathTime = new GameObject("DeathTime").AddComponent<Text>();
        ui.PauseMenu = new GameObject("PauseMenu").AddComponent<Image>();
        // The buttons are children of PauseMenu, so hiding the menu also hides them from Find and
        // from messages.
        ui.ContinueButton = Button("Continue", ui.PauseMenu);
        ui.RestartButton = Button("Restart", ui.PauseMenu);
        ui.HomeButton = Button("Home", ui.PauseMenu);
        // The menu starts hidden, and its buttons with it, since activeInHierarchy checks the
        // parents.
        ui.PauseMenu.gameObject.SetActive(false);
    }

    /// <summary>
    /// Parenting keeps the button's world position, the origin, and ties its active state to the
    /// menu's.
    /// </summary>
    private static Button Button(string name, Image menu)
    {
        GameObject button = new GameObject(name);
        button.transform.parent = menu.transform;
        return button.AddComponent<Button>();
    }

    private static void Win()
    {
        // Win has no player or ground: only the sounds, the camera, the win image and the credits.
        Sounds();
        GameObject camera = new GameObject("Main Camera");
        // The same Camera component is added and handed to WinCamera. The tests expect its
        // orthographicSize to shrink from 5 to about 2.5.
        camera.AddComponent<WinCamera>().wincamera = camera.AddComponent<Camera>();
        WinUI ui = new GameObject("WinUI").AddComponent<WinUI>();
        ui.image = new GameObject("WinImage").AddComponent<Image>();
        ui.image.gameObject.SetActive(false);
        // The tests expect the image to appear between 45 and 55 frames after the load (about one
        // second at 0.02 s a frame) and Menu to load between 295 and 305 frames.
        ui.OpenTime = 1;
        ui.CloseTime = 6;
        GameObject credits = new GameObject("Credits");
        credits.AddComponent<TextScroll>().text = credits.AddComponent<Text>();
    }
}
