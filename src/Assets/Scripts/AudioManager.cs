/*
 * Keeps one copy of each sound-effect and music object, plays them for other scripts, and picks
 * the background track from the active scene's name. Start first looks for a clone by the
 * "(Clone)" name that Instantiate gives copies, and makes a new one only when none is found.
 * Update runs a small state machine in the static BGMType. In it, 0 means no track is chosen and 1
 * to 3 name the track now playing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour
{
    public GameObject ClickSound;
    public GameObject ClickSoundInstant;
    public GameObject DeathSound;
    public GameObject DeathSoundInstant;
    public GameObject JumpSound;
    public GameObject JumpSoundInstant;
    public GameObject LaughSound;
    public GameObject LaughSoundInstant;
    public GameObject BGM1;
    public GameObject BGM1Instant;
    public GameObject BGM2;
    public GameObject BGM2Instant;
    public GameObject BGM3;
    public GameObject BGM3Instant;
    private string sceneName;
    /// <summary>
    /// This field is static, so the chosen track survives a scene load and is shared by every
    /// AudioManager. A value of 0 makes Update pick a track on the next frame.
    /// </summary>
    public static int BGMType;

    // Start is called before the first frame update
    void Start()
    {
        ClickSoundInstant = GameObject.Find("ClickSound(Clone)");
        if (ClickSoundInstant == null)
        {
            ClickSoundInstant = GameObject.Instantiate(ClickSound);
        }
        DeathSoundInstant = GameObject.Find("DeathSound(Clone)");
        if (DeathSoundInstant == null)
        {
            DeathSoundInstant = GameObject.Instantiate(DeathSound);
        }
        JumpSoundInstant = GameObject.Find("JumpSound(Clone)");
        if (JumpSoundInstant == null)
        {
            JumpSoundInstant = GameObject.Instantiate(JumpSound);
        }
        LaughSoundInstant = GameObject.Find("LaughSound(Clone)");
        if (LaughSoundInstant == null)
        {
            LaughSoundInstant = GameObject.Instantiate(LaughSound);
        }
        BGM1Instant = GameObject.Find("BGM1(Clone)");
        if (BGM1Instant == null)
        {
            BGM1Instant = GameObject.Instantiate(BGM1);
        }
        BGM2Instant = GameObject.Find("BGM2(Clone)");
        if (BGM2Instant == null)
        {
            BGM2Instant = GameObject.Instantiate(BGM2);
        }
        BGM3Instant = GameObject.Find("BGM3(Clone)");
        if (BGM3Instant == null)
        {
            BGM3Instant = GameObject.Instantiate(BGM3);
        }
    }

    // Update is called once per frame
    void Update()
    {
        sceneName = SceneManager.GetActiveScene().name;
        if (BGMType == 0)
        {
            PlayBGM();
        }
        // Example: going from Level3 to Level4 with BGMType 1, StopBGM stops BGM1 and sets 0, and
        // the next frame PlayBGM starts BGM2 and sets 2. While the scene stays in Level1 to
        // Level3, the state stays 1 and BGM1 is not restarted.
        if (BGMType != 0)
        {
            StopBGM();
        }
    }
    public void PlayClickSound()
    {
        // Calling Play on a source that is already sounding restarts the clip from its beginning.
        AudioSource Music = ClickSoundInstant.GetComponent<AudioSource>();
        Music.Play();
    }
    public void PlayDeathSound()
    {
        AudioSource Music = DeathSoundInstant.GetComponent<AudioSource>();
        Music.Play();
    }
    public void PlayJumpSound()
    {
        AudioSource Music = JumpSoundInstant.GetComponent<AudioSource>();
        Music.Play();
    }
    public void PlayLaughSound()
    {
        AudioSource Music = LaughSoundInstant.GetComponent<AudioSource>();
        Music.Play();
    }
    private void PlayBGM()
    {
        // The scene names given here for BGM1 and BGM2 are the same ones StopBGM checks, so a
        // track keeps playing while the scene stays in its group. Any other scene gets BGM3.
        if (sceneName == "Menu" || sceneName == "BeforeStart" || sceneName == "Level1"
        || sceneName == "Level2" || sceneName == "Level3")
        {
            AudioSource Music = BGM1Instant.GetComponent<AudioSource>();
            Music.Play();
            BGMType = 1;
        }
        else if (sceneName == "Level4" || sceneName == "Level5" || sceneName == "Level6")
        {
            AudioSource Music = BGM2Instant.GetComponent<AudioSource>();
            Music.Play();
            BGMType = 2;
        }
        else
        {
            AudioSource Music = BGM3Instant.GetComponent<AudioSource>();
            Music.Play();
            BGMType = 3;
        }
    }
    private void StopBGM()
    {
        if (BGMType == 1 && sceneName != "Menu" && sceneName != "BeforeStart"
        && sceneName != "Level1" && sceneName != "Level2" && sceneName != "Level3")
        {
            AudioSource Music = BGM1Instant.GetComponent<AudioSource>();
            Music.Stop();
            BGMType = 0;
        }
        if (BGMType == 2 && sceneName != "Level4" && sceneName != "Level5" && sceneName != "Level6")
        {
            AudioSource Music = BGM2Instant.GetComponent<AudioSource>();
            Music.Stop();
            BGMType = 0;
        }
        // BGM3 is kept only in the "Win" scene. In any other scene it is stopped and the state
        // goes back to 0.
        if (BGMType == 3 && sceneName != "Win")
        {
            AudioSource Music = BGM3Instant.GetComponent<AudioSource>();
            Music.Stop();
            BGMType = 0;
        }
    }
}
