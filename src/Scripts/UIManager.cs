/*
 * Shows the death count and runs the pause menu. The static deathTime is raised by PlayerMovement
 * and TrapCtrl and reset by the Home button, so it carries across scene reloads. Escape freezes
 * time, disables the player's movement script and shows the menu, and Continue undoes those three
 * steps. Restart and Home set the time scale back to 1 and load a scene.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIManager : Singleton<UIManager>
{
    public static int deathTime;
    public Image PauseMenu;
    public Text printDeathTime;
    public Button ContinueButton;
    public Button RestartButton;
    public Button HomeButton;
    public GameObject Player;
    private string sceneName;
    private AudioManager AudioCtrl;

    private void Init()
    {
        
    }
    void Awake()
    {
        Init();
    }
    // Start is called before the first frame update
    void Start()
    {
        ContinueButton.onClick.AddListener(ClickContinueButton);
        RestartButton.onClick.AddListener(ClickRestartButton);
        HomeButton.onClick.AddListener(ClickHomeButton);
        Player = GameObject.FindGameObjectWithTag("Player");
        sceneName = SceneManager.GetActiveScene().name;
        AudioCtrl = GameObject.Find("AudioManager").GetComponent<AudioManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // Update still runs while timeScale is 0, which is how Escape is read during a pause.
        printDeathTime.text = string.Empty + deathTime;
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            AudioCtrl.PlayClickSound();
            Time.timeScale = 0;
            Player.GetComponent<PlayerMovement>().enabled = false;
            PauseMenu.gameObject.SetActive(true);
        }
    }
    private void ClickContinueButton()
    {
        AudioCtrl.PlayClickSound();
        PauseMenu.gameObject.SetActive(false);
        Player.GetComponent<PlayerMovement>().enabled = true;
        Time.timeScale = 1;
    }
    private void ClickRestartButton()
    {
        AudioCtrl.PlayClickSound();
        SceneManager.LoadScene(sceneName);
        // Time.timeScale is global and survives scene loads, so it must be set back to 1 here or
        // the reloaded scene stays frozen.
        Time.timeScale = 1;
    }
    private void ClickHomeButton()
    {
        AudioCtrl.PlayClickSound();
        deathTime = 0;
        PauseMenu.gameObject.SetActive(false);
        Player.GetComponent<PlayerMovement>().enabled = true;
        Time.timeScale = 1;
        SceneManager.LoadScene("Menu");
    }
}
