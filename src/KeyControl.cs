/*
 * Handles pausing and a one-time tutorial. The PlayerPrefs counter "ShowOkImage" goes up by one
 * each time setShowOkImageText shows a message: welcome, Player 1 keys, options hint, then Player
 * 2 keys in multiplayer. The game is paused while a message shows; once all are done, the panel
 * hides and the game runs. Update copies pauseON into Time.timeScale every frame, and the pause
 * key toggles it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class KeyControl : MonoBehaviour
{
    /// <summary>
    /// 1 means running and 0 means paused, since Update copies this value to Time.timeScale.
    /// </summary>
    public int pauseON = 1;
    string timerFormatted;

    public RawImage pauseImage;
    public GameObject okImage;


    private void Start()
    {
        setShowOkImageText();
    }

    public void setShowOkImageText()
    {
        Debug.Log("Test: " + PlayerPrefs.GetInt("ShowOkImage"));


        if (PlayerPrefs.GetInt("ShowOkImage") == 0)
        {
            // pause() toggles the value, so setting 1 first always ends paused with the pause
            // image on.
            pauseON = 1;
            pause();

            okImage.SetActive(true);
            okImage.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "Welcome!";
            okImage.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "To beat the game you need to survive 1 minute in every level!";

            

            PlayerPrefs.SetInt("ShowOkImage", 1);
        }
        else if (PlayerPrefs.GetInt("ShowOkImage") == 1)
        {
            pauseON = 1;
            pause();

            okImage.SetActive(true);
            okImage.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "Control  Player1";
            okImage.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "With " + GameInputManager.GetKeyAsString(0) + ", " + GameInputManager.GetKeyAsString(1) + ", " + GameInputManager.GetKeyAsString(2) + ", " + GameInputManager.GetKeyAsString(3) + " you control the Player. With "+ GameInputManager.GetKeyAsString(4) + " you jump!";


            PlayerPrefs.SetInt("ShowOkImage", 2);
        }
        else if (PlayerPrefs.GetInt("ShowOkImage") == 2)
        {
            pauseON = 1;
            pause();

            okImage.SetActive(true);
            okImage.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "Info";
            okImage.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "You can configurate your keys in options - have Fun!";

            PlayerPrefs.SetInt("ShowOkImage", 3);
        }
        else if (PlayerPrefs.GetInt("ShowOkImage") == 3 && PlayerPrefs.GetString("Multiplayer") == "ON")
        {
            pauseON = 1;
            pause();

            okImage.SetActive(true);
            okImage.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "Control  Player2";
            okImage.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "With " + GameInputManager.GetKeyAsString(5) + ", " + GameInputManager.GetKeyAsString(6) + ", " + GameInputManager.GetKeyAsString(7) + ", " + GameInputManager.GetKeyAsString(8) + " you control the Player. With " + GameInputManager.GetKeyAsString(9) + " you jump!";


            PlayerPrefs.SetInt("ShowOkImage", 4);
        }
        else
        {
            // Set to 0 so the toggle ends at 1: the game runs and the pause image is hidden.
            pauseON = 0;
            pause();

            okImage.SetActive(false);
        }
    }


    void Update()
    {
        if (GameInputManager.GetKeyDown("Pause"))
        {
            pause();
        }

        Time.timeScale = pauseON;
    }

    /// <summary>
    /// Loads "Level" plus the number only if the previous level's highscore is at least one minute;
    /// e.g. level 3 needs Highscore2 with non-zero hours or minutes.
    /// </summary>
    void LoadLevel(int level)
    {
        timerFormatted = PlayerPrefs.GetString("Highscore" + (level - 1).ToString());
        if (int.Parse(timerFormatted.Substring(0, 2)) > 0 || int.Parse(timerFormatted.Substring(4, 2)) > 0)
        {
            PlayerPrefs.SetInt("Level", level);
            SceneManager.LoadScene("Level" + level.ToString());
        }
    }

    /// <summary>
    /// Flips pauseON and shows the pause image exactly when the result is 0, meaning paused.
    /// </summary>
    public void pause()
    {
        if (pauseON == 1)
        {
            pauseImage.enabled = true;
            pauseON = 0;
        }
        else
        {
            pauseImage.enabled = false;
            pauseON = 1;
        }
    }
}
