/*
 * Drives the main menu and the in-level buttons. Button1 to Button5 load levels, flip settings or
 * open screens depending on menustatus, which the menuStatus methods set while showing or hiding
 * the matching texts. Settings are stored in PlayerPrefs as "ON"/"OFF" strings and highscores as
 * time strings, and Start writes defaults before anything reads them. In a level, Restart, Menu
 * and NextLevel check the level manager's GameOver and KeyControl components, and every handler
 * plays a click through ButtonSound.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class OnClick : MonoBehaviour
{
    /// <summary>
    /// Holds the GameOver and KeyControl components read by Restart, Menu and NextLevel.
    /// </summary>
    public GameObject levelmanager;
    public GameObject mainCamera;
    /// <summary>
    /// Order matters: entry i is labelled with GameInputManager key i in Start and is passed as
    /// index to KeyControlButton.
    /// </summary>
    public GameObject[] controlButtons;
    public GameObject yesButton;
    public GameObject noButton;
    //*******************************************************
    //*
    //* Beschreibung:
    //* menustatus:
    //* 0 = menu
    //* 1 = options
    //* 2 = highscore
    //* 3 = controls
    //* 4 = credits
    //*/
    public int menustatus;
    public TextMeshProUGUI multiplayerToggler;
    public TextMeshProUGUI musikToggler;
    public TextMeshProUGUI geräuscheToggler;
    public TextMeshProUGUI highscorelvl1;
    public TextMeshProUGUI highscorelvl2;
    public TextMeshProUGUI highscorelvl3;
    public TextMeshProUGUI highscorelvl4;
    public TextMeshProUGUI highscorelvl5;
    public RawImage closeInfo;
    public RawImage MenuImages;
    public Texture controlsTexture;
    AudioSource audioPlay;
    // Start is called before the first frame update
    public void Start()
    {
        // Defaults are written only for missing keys, so choices saved in earlier sessions
        // survive; later code compares against exactly "ON" and "OFF".
        if (!PlayerPrefs.HasKey("Multiplayer"))
        {
            PlayerPrefs.SetString("Multiplayer", "OFF");
        }
        if (!PlayerPrefs.HasKey("Music"))
        {
            PlayerPrefs.SetString("Music", "ON");
        }
        if (!PlayerPrefs.HasKey("Geräusche"))
        {
            PlayerPrefs.SetString("Geräusche", "ON");
        }
        if (!PlayerPrefs.HasKey("ShowOkImage"))
        {
            PlayerPrefs.SetInt("ShowOkImage", 0);
        }
        int i = 0;
        foreach (GameObject controlButton in controlButtons)
        {
            controlButton.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = GameInputManager.GetKeyAsString(i);
            i++;
        }
    }

    /// <summary>
    /// Each menuStatusN sets menustatus to N-1, so menuStatus1 selects the menu (0) and menuStatus5
    /// the quit prompt (4); each one hides the texts and control buttons that belong to other
    /// screens.
    /// </summary>
    public void menuStatus1()
    {
        ButtonSound();
        menustatus = 0;
        multiplayerToggler.enabled = false;
        musikToggler.enabled = false;
        geräuscheToggler.enabled = false;
        highscorelvl1.enabled = false;
        highscorelvl2.enabled = false;
        highscorelvl3.enabled = false;
        highscorelvl4.enabled = false;
        highscorelvl5.enabled = false;
        disenableControlButtons(false);
    }
    public void menuStatus2()
    {
        ButtonSound();
        menustatus = 1;
        multiplayerToggler.enabled = true;
        musikToggler.enabled = true;
        geräuscheToggler.enabled = true;

        // Labels are refreshed from PlayerPrefs each time options open, and the Button handlers
        // toggle by comparing this text.
        multiplayerToggler.text = PlayerPrefs.GetString("Multiplayer");
        musikToggler.text = PlayerPrefs.GetString("Music");
        geräuscheToggler.text = PlayerPrefs.GetString("Geräusche");

        highscorelvl1.enabled = false;
        highscorelvl2.enabled = false;
        highscorelvl3.enabled = false;
        highscorelvl4.enabled = false;
        highscorelvl5.enabled = false;
        disenableControlButtons(false);
    }
    public void menuStatus3()
    {
        ButtonSound();
        menustatus = 2;
        multiplayerToggler.enabled = false;
        musikToggler.enabled = false;
        geräuscheToggler.enabled = false;
        highscorelvl1.enabled = true;
        highscorelvl2.enabled = true;
        highscorelvl3.enabled = true;
        highscorelvl4.enabled = true;
        highscorelvl5.enabled = true;

        // A level with no stored time shows a zero placeholder in the same layout; the mspace tag
        // gives every character a fixed width so the columns line up.
        if (!PlayerPrefs.HasKey("Highscore1"))
        {
            highscorelvl1.text = "<mspace=100>00h:00m:00s:000ms</mspace>";
        }
        else
        {
            highscorelvl1.text = "<mspace=100>" + PlayerPrefs.GetString("Highscore1") + "</mspace>";
        }

        if (!PlayerPrefs.HasKey("Highscore2"))
        {
            highscorelvl2.text = "<mspace=100>00h:00m:00s:000ms</mspace>";
        }
        else
        {
            highscorelvl2.text = "<mspace=100>" + PlayerPrefs.GetString("Highscore2") + "</mspace>";
        }

        if (!PlayerPrefs.HasKey("Highscore3"))
        {
            highscorelvl3.text = "<mspace=100>00h:00m:00s:000ms</mspace>";
        }
        else
        {
            highscorelvl3.text = "<mspace=100>" + PlayerPrefs.GetString("Highscore3") + "</mspace>";
        }

        if (!PlayerPrefs.HasKey("Highscore4"))
        {
            highscorelvl4.text = "<mspace=100>00h:00m:00s:000ms</mspace>";
        }
        else
        {
            highscorelvl4.text = "<mspace=100>" + PlayerPrefs.GetString("Highscore4") + "</mspace>";
        }

        if (!PlayerPrefs.HasKey("Highscore5"))
        {
            highscorelvl5.text = "<mspace=100>00h:00m:00s:000ms</mspace>";
        }
        else
        {
            highscorelvl5.text = "<mspace=100>" + PlayerPrefs.GetString("Highscore5") + "</mspace>";
        }
        disenableControlButtons(false);
    }
    public void menuStatus4()
    {
        ButtonSound();
        menustatus = 3;
        multiplayerToggler.enabled = false;
        musikToggler.enabled = false;
        geräuscheToggler.enabled = false;
        highscorelvl1.enabled = false;
        highscorelvl2.enabled = false;
        highscorelvl3.enabled = false;
        highscorelvl4.enabled = false;
        highscorelvl5.enabled = false;
        disenableControlButtons(false);
    }
    public void menuStatus5()
    {
        ButtonSound();
        menustatus = 4;
        multiplayerToggler.enabled = false;
        musikToggler.enabled = false;
        geräuscheToggler.enabled = false;
        highscorelvl1.enabled = false;
        highscorelvl2.enabled = false;
        highscorelvl3.enabled = false;
        highscorelvl4.enabled = false;
        highscorelvl5.enabled = false;
        disenableControlButtons(false);
        // These confirm or cancel quitting: QuitGame acts only while menustatus is 4.
        yesButton.SetActive(true);
        noButton.SetActive(true);
    }

    /// <summary>
    /// Button1 to Button5 are shared across screens, e.g. Button1 in state 0 loads Level1 and in
    /// state 1 flips Music.
    /// </summary>
    public void Button1()
    {
        ButtonSound();
        if (menustatus == 0)
        {
            // LoadScene takes effect on the following frame, so the Level write below still runs
            // and NextLevel can later read the current level number.
            SceneManager.LoadScene("Level1");
            PlayerPrefs.SetInt("Level", 1);
        }

        if (menustatus == 1)
        {
            // Any text other than "OFF" counts as on, so the stored value is always exactly "ON"
            // or "OFF".
            if (musikToggler.text == "OFF")
            {
                musikToggler.text = "ON";
            }
            else
                musikToggler.text = "OFF";
            PlayerPrefs.SetString("Music", musikToggler.text);
        }
    }
    public void Button2()
    {
        // A level starts only while its closeLevel object from CloseLevels on this GameObject is
        // inactive; while that object is active, closeInfo is shown instead, whatever the
        // menustatus.
        if (menustatus == 0 && GetComponent<CloseLevels>().closeLevel2.activeInHierarchy == false)
        {
            SceneManager.LoadScene("Level2");
            PlayerPrefs.SetInt("Level", 2);
        }
        else if (GetComponent<CloseLevels>().closeLevel2.activeInHierarchy == true)
        {
            closeInfo.enabled = true;
        }
        if (menustatus == 1)
        {
            if (geräuscheToggler.text == "OFF")
            {
                geräuscheToggler.text = "ON";
            }
            else
                geräuscheToggler.text = "OFF";
            PlayerPrefs.SetString("Geräusche", geräuscheToggler.text);
        }
        // The sound plays after the toggle, so switching Geräusche to "ON" clicks and switching it
        // to "OFF" stays silent.
        ButtonSound();
    }
    public void Button3()
    {
        ButtonSound();
        if (menustatus == 0 && GetComponent<CloseLevels>().closeLevel3.activeInHierarchy == false)
        {
            SceneManager.LoadScene("Level3");
            PlayerPrefs.SetInt("Level", 3);
        }
        else if (GetComponent<CloseLevels>().closeLevel3.activeInHierarchy == true)
        {
            closeInfo.enabled = true;
        }
        if (menustatus == 1)
        {
            if (multiplayerToggler.text == "OFF")
            {
                multiplayerToggler.text = "ON";
            }
            else
                multiplayerToggler.text = "OFF";
            PlayerPrefs.SetString("Multiplayer", multiplayerToggler.text);
        }
    }
    public void Button4()
    {
        ButtonSound();
        if (menustatus == 0 && GetComponent<CloseLevels>().closeLevel4.activeInHierarchy == false)
        {
            SceneManager.LoadScene("Level4");
            PlayerPrefs.SetInt("Level", 4);
        }
        else if (GetComponent<CloseLevels>().closeLevel4.activeInHierarchy == true)
        {
            closeInfo.enabled = true;
        }
        // In options, Button4 swaps the menu image for the controls picture and replaces the
        // toggles with the rebindable control buttons.
        if (menustatus == 1)
        {
            MenuImages.texture = controlsTexture;
            multiplayerToggler.enabled = false;
            musikToggler.enabled = false;
            geräuscheToggler.enabled = false;
            disenableControlButtons(true);
        }
        // Runs in every state, so this button also closes the quit prompt.
        yesButton.SetActive(false);
        noButton.SetActive(false);
    }
    public void Button5()
    {
        ButtonSound();
        if (menustatus == 0 && GetComponent<CloseLevels>().closeLevel5.activeInHierarchy == false)
        {
            SceneManager.LoadScene("Level5");
            PlayerPrefs.SetInt("Level", 5);
        }
        else if (GetComponent<CloseLevels>().closeLevel5.activeInHierarchy == true)
        {
            closeInfo.enabled = true;
        }
    }


    public void KeyControlButton(int index)
    {
        ButtonSound();
        // Child 1 is shown and child 0's ZoomingText starts pulsing with a prompt; KeyMenu records
        // which binding index is waiting.
        controlButtons[index].transform.GetChild(1).gameObject.SetActive(true);
        controlButtons[index].transform.GetChild(0).GetComponent<ZoomingText>().isActive = true;
        controlButtons[index].transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "Press Any Key";
        GetComponent<KeyMenu>().keyControlIsActive = index;
    }
    public void QuitGame()
    {
        ButtonSound();
        // Quitting needs the prompt opened by menuStatus5; in any other state the press only plays
        // the sound.
        if (menustatus == 4)
        {
            print("Application beendet");
            Application.Quit();
        }
    }
    public void NoButton()
    {
        ButtonSound();
        // Going back to state 0 makes QuitGame ignore further presses.
        menustatus = 0;
    }


    public void Restart()
    {
        ButtonSound();
        // Reloads the active scene by build index, allowed after game over or while
        // KeyControl.pauseON is 0.
        if (levelmanager.GetComponent<GameOver>().gameOver || levelmanager.GetComponent<KeyControl>().pauseON == 0)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }
    public void Menu()
    {
        ButtonSound();
        // While the ok image shows, a press only closes it and updates its text through
        // KeyControl; a later press goes to the Game scene if the game is over or the pause image
        // is active.
        if (levelmanager.GetComponent<KeyControl>().okImage.activeInHierarchy)
        {
            levelmanager.GetComponent<KeyControl>().okImage.SetActive(false);
            levelmanager.GetComponent<KeyControl>().setShowOkImageText();
        }
        else if (levelmanager.GetComponent<GameOver>().gameOver || levelmanager.GetComponent<KeyControl>().pauseImage.IsActive())
        {
            SceneManager.LoadScene("Game");
        }
    }
    public void NextLevel()
    {
        ButtonSound();
        if (levelmanager.GetComponent<GameOver>().gameOver)
        {
            // Requires a stored Highscore<level> string shaped like "00h:00m:00s:000ms": hours are
            // characters 0 to 1 and minutes 4 to 5. With "00h:01m:12s:500ms" this gives 0 and 1,
            // so the next level loads; with "00h:00m:59s:999ms" both are 0 and nothing happens.
            // Substring throws if the string is shorter.
            int level = PlayerPrefs.GetInt("Level");
            string splitString = PlayerPrefs.GetString("Highscore" + level);
            int highscoreHour = int.Parse(splitString.Substring(0, 2));
            int highscoreMinute = int.Parse(splitString.Substring(4, 2));
            if (highscoreHour > 0 || highscoreMinute > 0)
            {
                // Level stays in step with the build order: the next scene is the next build index
                // and Level rises by one.
                PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
                return;
            }
        }
        else
        {
            // Outside game over, the press calls KeyControl.pause when pauseON is 0.
            if (levelmanager.GetComponent<KeyControl>().pauseON == 0)
            {
                levelmanager.GetComponent<KeyControl>().pause();
            }
        }
    }
    public void Back()
    {
        ButtonSound();
        SceneManager.LoadScene("Game");
    }
    public void ButtonSound()
    {
        // Clicks sound only when Geräusche is exactly "ON"; the AudioSource on this GameObject is
        // fetched on each call.
        if (PlayerPrefs.GetString("Geräusche") == "ON")
        {
            audioPlay = GetComponent<AudioSource>();
            audioPlay.Play();
        }
    }
    /// <summary>
    /// Sets the active state of all control buttons at once: the menuStatus methods pass false and
    /// Button4 in options passes true.
    /// </summary>
    public void disenableControlButtons(bool setactive)
    {
        foreach (GameObject controlButton in controlButtons)
        {
            controlButton.SetActive(setactive);
        }
    }
}
