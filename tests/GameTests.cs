// What the game does, through the scripts on the stand-in engine and the example's scenes.
// The scripts keep static state and the stand-in holds one scene, so the tests run one at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this runs before every one. It registers the
    /// example's scenes, empties the scene and resets the two statics that would otherwise carry
    /// over.
    /// </summary>
    public GameTests()
    {
        Game.AddScenes();
        Engine.Reset("Test");
        UIManager.deathTime = 0;
        AudioManager.BGMType = 0;
    }

    /// <summary>
    /// Takes one frame: the old scene's objects go and the named scene is built at the frame's end.
    /// Its scripts get Awake and Start only at the start of the next frame. Returns the active
    /// Player or null.
    /// </summary>
    private static GameObject Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
        return GameObject.FindGameObjectWithTag("Player");
    }

    /// <summary>
    /// The key is down for exactly one frame, and the release shows as GetKeyUp in the next one.
    /// </summary>
    private static void Press(KeyCode key)
    {
        Input.Press(key);
        Engine.Frame();
        Input.Release(key);
    }

    /// <summary>
    /// Only active copies are found. With none, GetComponent is called on null and the test fails
    /// with a NullReferenceException.
    /// </summary>
    private static AudioSource Sound(string name)
    {
        return GameObject.Find(name + "(Clone)").GetComponent<AudioSource>();
    }

    /// <summary>
    /// Every object has exactly one Transform, so counting transforms by name counts the active
    /// objects of that name.
    /// </summary>
    private static int Count(string name)
    {
        return Object.FindObjectsOfType(typeof(Transform)).Count(t => ((Transform)t).gameObject.name == name);
    }

    private static string Scene()
    {
        return SceneManager.GetActiveScene().name;
    }

    [Fact]
    public void WalkAndJump()
    {
        // No scene is loaded: Stage builds straight into the empty scene, and the scripts start in
        // the first Frame.
        Rigidbody2D body = Game.Stage(10).GetComponent<Rigidbody2D>();
        Input.Press(KeyCode.A);
        Engine.Frame();
        Assert.Equal(-3, body.velocity.x);
        Assert.Equal(180, body.transform.eulerAngles.y);
        Input.Release(KeyCode.A);
        Engine.Frame();
        Assert.Equal(0, body.velocity.x);
        Input.Press(KeyCode.D);
        Engine.Frame();
        Assert.Equal(3, body.velocity.x);
        Assert.Equal(0, body.transform.eulerAngles.y);
        Input.Release(KeyCode.D);
        // D was released before, so the jump frame is expected to leave x velocity at 0 and set y
        // to 9.
        Press(KeyCode.Space);
        Assert.Equal(0, body.velocity.x);
        Assert.Equal(9, body.velocity.y);
        Assert.True(Sound("JumpSound").isPlaying);
        // no second jump in the air; the ground gives it back
        Engine.Frames(10);
        Press(KeyCode.Space);
        Assert.True(body.velocity.y < 8);
        Engine.Frames(100);
        Press(KeyCode.Space);
        Assert.Equal(9, body.velocity.y);
    }

    [Fact]
    public void FallingOffReloadsTheScene()
    {
        // The extra frame lets Menu's scripts start before the player is moved to y -6.5.
        GameObject player = Load("Menu");
        Engine.Frame();
        player.transform.position = new Vector3(0, -6.5f, 0);
        Engine.Frame();
        // A death is expected within that one frame: both sounds play, the counter reaches 1, and
        // a new Player exists, so the scene was built again.
        Assert.True(Sound("DeathSound").isPlaying && Sound("LaughSound").isPlaying);
        Assert.Equal(1, UIManager.deathTime);
        Assert.NotSame(player, GameObject.FindGameObjectWithTag("Player"));
    }

    [Fact]
    public void TrapsKillThePlayerAndDestroyClones()
    {
        GameObject player = Load("Level1");
        // A Clone body and an Untagged body sit on the trap. Only the Clone should be destroyed,
        // and no death should be counted.
        Game.Body("Clone", "Clone", -4, 0);
        Game.Body("Other", "Untagged", -4, 0);
        Engine.Frame();
        Assert.Null(GameObject.Find("Clone"));
        Assert.NotNull(GameObject.Find("Other"));
        Assert.Equal(0, UIManager.deathTime);
        player.transform.position = new Vector3(-4, 0, 0);
        Engine.Frame();
        Assert.True(Sound("DeathSound").isPlaying && Sound("LaughSound").isPlaying);
        Assert.Equal(1, UIManager.deathTime);
        // Other is gone because the player's death rebuilt the scene.
        Assert.Null(GameObject.Find("Other"));
    }

    private static void Click(string button)
    {
        // Stopping the sound first means the assert below sees this click's sound and not an
        // earlier one.
        Sound("ClickSound").Stop();
        GameObject.Find(button).GetComponent<Button>().onClick.Invoke();
        Engine.Frame();
        Assert.True(Sound("ClickSound").isPlaying);
    }

    [Fact]
    public void PauseMenuAndDeathCounter()
    {
        GameObject player = Load("Level1");
        // Set before Escape, so the counter text shown with the menu is expected to be "2".
        UIManager.deathTime = 2;
        Press(KeyCode.Escape);
        Assert.Equal("2", GameObject.Find("DeathTime").GetComponent<Text>().text);
        Assert.True(Sound("ClickSound").isPlaying);
        Assert.Equal(0, Time.timeScale);
        // Pausing is expected to stop the clock and disable the player's movement script.
        Assert.False(player.GetComponent<PlayerMovement>().enabled);
        Click("Continue");
        // Continue hides the menu, so Find no longer sees it.
        Assert.Null(GameObject.Find("PauseMenu"));
        Assert.True(player.GetComponent<PlayerMovement>().enabled);
        Assert.Equal(1, Time.timeScale);
        Press(KeyCode.Escape);
        Click("Restart");
        Assert.Equal(1, Time.timeScale);
        // Restart rebuilds the scene, so the Player is a new object.
        Assert.NotSame(player, GameObject.FindGameObjectWithTag("Player"));
        // The rebuilt scene's scripts start in this frame, before Escape can be read.
        Engine.Frame();
        Press(KeyCode.Escape);
        Click("Home");
        // Home is expected to reset the death counter, restore the clock and load Menu.
        Assert.Equal(0, UIManager.deathTime);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Menu", Scene());
    }

    [Fact]
    public void DoorsLetOnlyThePlayerThrough()
    {
        bool quit = false;
        Action quitting = () => quit = true;
        // Application.quitting is static, so the handler is removed again before the asserts to
        // keep it out of later tests.
        Application.quitting += quitting;
        GameObject player = Load("Menu");
        // Untagged bodies sit on both boxes; neither start nor exit is expected to react.
        Game.Body("Other", "Untagged", 3, 0);
        Game.Body("Other", "Untagged", -3, 0);
        Engine.Frame();
        Assert.False(quit);
        Assert.Equal("Menu", Scene());
        player.transform.position = new Vector3(-3, 0, 0);
        Engine.Frame();
        Application.quitting -= quitting;
        Assert.True(quit);
        player.transform.position = new Vector3(3, 0, 0);
        Engine.Frame();
        Assert.Equal("BeforeStart", Scene());
        // Starts BeforeStart's scripts before its new player is put on the door.
        Engine.Frame();
        GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(3, 0, 0);
        Engine.Frame();
        Assert.Equal("Level1", Scene());
    }

    [Fact]
    public void MusicFollowsTheScene()
    {
        StringWriter output = new StringWriter();
        // AudioSource.Play writes "name plays" to the console, so capturing the output counts how
        // often each sound started.
        Console.SetOut(output);
        // A scene with only the sounds, used to check that it gets BGM2.
        SceneManager.AddScene("Level4", Game.Sounds);
        Load("Menu");
        Engine.Frames(2);
        Load("BeforeStart");
        Engine.Frames(2);
        Assert.Equal(1, Count("BGM1(Clone)"));
        // Across Menu and BeforeStart, only one BGM1 copy exists, and it started once.
        Assert.Equal(1, output.ToString().Split('\n').Count(line => line == "BGM1(Clone) plays"));
        Load("Level4");
        Engine.Frames(2);
        Assert.False(Sound("BGM1").isPlaying);
        Assert.True(Sound("BGM2").isPlaying);
        Load("Win");
        Engine.Frames(2);
        Assert.False(Sound("BGM2").isPlaying);
        Assert.True(Sound("BGM3").isPlaying);
    }

    [Fact]
    public void BoatCarriesItsRiderToTheRiverbank()
    {
        GameObject player = Load("Level1");
        Transform boat = GameObject.Find("Boat").transform;
        // Dropped onto the boat, whose top is at -0.5 like the ground's.
        player.transform.position = new Vector3(7, 0, 0);
        Engine.Frames(50);
        // The rider is expected to be parented to the boat, so it moves with it.
        Assert.Same(boat, player.transform.parent);
        Assert.InRange(boat.position.x, 9.9f, 10.1f);
        Assert.InRange(player.transform.position.x, 9.9f, 10.1f);
        Engine.Frames(100);
        Assert.InRange(boat.position.x, 12f, 12.1f);
        // The position is set in world terms, off the boat. One frame later the player is expected
        // to have no parent.
        player.transform.position = new Vector3(15, 0, 0);
        Engine.Frame();
        Assert.Null(player.transform.parent);
    }

    [Fact]
    public void TrampolineBouncesPlayersAndClones()
    {
        // A 3-wide trampoline sits at the origin with three bodies at y 1 above it. After one
        // gravity step each body is just under 1 above it, within the half-heights 0.5 + 0.5, so
        // it overlaps.
        Game.Box("Trampoline", "Untagged", 0, 0, 3, 1, true).AddComponent<Trampoline>();
        Rigidbody2D[] bodies = new[] { "Player", "Clone", "Untagged" }.Select(tag => Game.Body(tag, tag, 0, 1).GetComponent<Rigidbody2D>()).ToArray();
        Engine.Frame();
        // The Player and Clone tags are expected to bounce to 15; the Untagged body keeps falling.
        Assert.Equal(new[] { 15f, 15f }, bodies.Take(2).Select(body => body.velocity.y));
        Assert.True(bodies[2].velocity.y < 0);
    }

    [Fact]
    public void DoublesAreMadeOnceAndTheMarkerBlinks()
    {
        GameObject player = Load("Level1");
        SpriteRenderer marker = GameObject.Find("PlayerTag").GetComponent<SpriteRenderer>();
        player.transform.position = new Vector3(2, 0, 0);
        Engine.Frame();
        // Two copies are made at the box's x 2.
        Assert.Equal(2, Count("ClonePlayer(Clone)"));
        Assert.Equal(2, GameObject.Find("ClonePlayer(Clone)").transform.position.x);
        player.transform.position = new Vector3(0, 0, 0);
        // Leaving for a frame and coming back for 13 more is expected to make no more copies.
        Engine.Frame();
        player.transform.position = new Vector3(2, 0, 0);
        Engine.Frames(13);
        Assert.Equal(2, Count("ClonePlayer(Clone)"));
        // At this point the marker is expected to be hidden. It should show again 20 frames later
        // and be gone 120 frames after that.
        Assert.False(marker.enabled);
        Engine.Frames(20);
        Assert.True(marker.enabled);
        Engine.Frames(120);
        Assert.Null(GameObject.Find("PlayerTag"));
    }

    [Fact]
    public void CrowdSpawnsAndItsNPCsTurnJumpAndFallAway()
    {
        Load("Level1");
        CreatNPC crowd = GameObject.Find("CreatNPC").GetComponent<CreatNPC>();
        Engine.Frames(50);
        // After 50 frames (one second), the crowd's counter is expected to be between 8 and 10 and
        // to match the copies present.
        Assert.InRange(crowd.count, 8, 10);
        Assert.Equal(crowd.count, Count("CloneType1(Clone)") + Count("CloneType2(Clone)"));
        // The walker and the jumper stand on the right ground, which spans 13 to 31.
        Rigidbody2D walker = Game.Body("Walker", "Clone", 22, 0).GetComponent<Rigidbody2D>();
        walker.gameObject.AddComponent<Type1Move>();
        Rigidbody2D jumper = Game.Body("Jumper", "Clone", 25, 0).GetComponent<Rigidbody2D>();
        jumper.gameObject.AddComponent<Type2Move>();
        Engine.Frame();
        Assert.Equal(3, walker.velocity.x);
        // A TurnTrigger box where the walker stands is expected to reverse it within two frames
        // and turn it to face left.
        Game.Box("Turn", "TurnTrigger", walker.transform.position.x, 0, 1, 1, true);
        Engine.Frames(2);
        Assert.Equal(-3, walker.velocity.x);
        Assert.Equal(180, walker.transform.eulerAngles.y);
        // Dropped to y -7, the walker is expected to be destroyed within one frame.
        walker.transform.position = new Vector3(22, -7, 0);
        Engine.Frame();
        Assert.Null(GameObject.Find("Walker"));
        // Makes up to 40 one-frame presses of Space, stopping at the first that leaves the
        // jumper's y velocity at 9.
        for (int i = 0; i < 40 && jumper.velocity.y != 9; i++)
        {
            Press(KeyCode.Space);
        }
        Assert.Equal(9, jumper.velocity.y);
    }

    [Fact]
    public void CameraFollowsBetweenItsEdges()
    {
        GameObject player = Load("Level1");
        Transform camera = GameObject.Find("Main Camera").transform;
        Transform background = GameObject.Find("Background").transform;
        player.transform.position = new Vector3(20, 0, 0);
        Engine.Frames(50);
        // After 50 frames the camera is expected to be on the player's x, with z kept at -10.
        Assert.InRange(camera.position.x, 19.9f, 20.1f);
        Assert.Equal(-10, camera.position.z);
        player.transform.position = new Vector3(30, 0, 0);
        Engine.Frames(10);
        float x = camera.position.x;
        // Ten frames apart the camera's x is unchanged, so it has stopped. The background is
        // expected at (x - 7, 6, 0).
        Engine.Frames(10);
        Assert.Equal(x, camera.position.x);
        Assert.Equal(new Vector3(x - 7, 6, 0), background.position);
    }

    [Fact]
    public void WinScreenZoomsShowsThenGoesHome()
    {
        // Set after the load, so the 0 expected at the end comes from going home.
        Load("Win");
        UIManager.deathTime = 3;
        Camera camera = GameObject.Find("Main Camera").GetComponent<Camera>();
        Transform credits = GameObject.Find("Credits").transform;
        Engine.Frames(45);
        // 45 frames after the load (about 0.9 s), the image is still hidden and the credits have
        // risen to about y 45.
        Assert.Null(GameObject.Find("WinImage"));
        Assert.InRange(credits.position.y, 44.9f, 45.1f);
        Engine.Frames(10);
        Assert.NotNull(GameObject.Find("WinImage"));
        // By 55 frames the image shows and the camera is still at size 5. By 295 frames the size
        // is expected near 2.5, and by 305 the scene is Menu.
        Assert.Equal(5, camera.orthographicSize);
        Engine.Frames(240);
        Assert.InRange(camera.orthographicSize, 2.45f, 2.5f);
        Engine.Frames(10);
        Assert.Equal("Menu", Scene());
        Assert.Equal(0, UIManager.deathTime);
    }

    [Fact]
    public void KeptAcrossScenes()
    {
        Load("Level1");
        // UIManager.Instance is expected to be the scene's own component.
        Assert.Same(GameObject.Find("UIManager").GetComponent<UIManager>(), UIManager.Instance);
        new GameObject("Kept").AddComponent<DontDestoryThis>();
        // Reading Instance is expected to make an object named "(singleton)TextScroll".
        TextScroll made = Singleton<TextScroll>.Instance;
        Engine.Frame();
        // Next is not registered, so this frame removes the unkept root objects and builds
        // nothing; only kept objects remain.
        Load("Next");
        Assert.NotNull(GameObject.Find("Kept"));
        Assert.Null(GameObject.Find("UIManager"));
        // Kept and the singleton object survive; UIManager is not kept and does not.
        Assert.Same(made.gameObject, GameObject.Find("(singleton)TextScroll"));
    }
}
