/*
 * Times the current level and keeps its best time in PlayerPrefs under "Highscore" plus the level
 * number. Each fixed step adds time while GameOver reports no game over, formats it, and compares
 * it field by field with the stored string. When the current time is equal or greater, it is saved
 * as the new highscore and a banner slides in. Surviving a full minute slides in the level-beaten
 * banner, and each sound plays once.
 */
using UnityEngine;
using TMPro;

public class Timer : MonoBehaviour
{
    public float timer;
    public string timerFormatted;
    string zerlegung;
    GUIStyle fontWhite;
    public int aktuellesLvl;
    public string levelHighscore;
    public GameObject newHighscoreText;
    public GameObject youBeatThisGameText;
    bool einmalHighScoreSound = true;
    bool einmalYouBeatSound = true;

    AudioSource audioPlay;

    public TextMeshProUGUI timertext;





    void Start()
    {
        audioPlay = GetComponent<AudioSource>();
        // Both banners start one screen width to the left and move right a little on every step
        // their condition holds.
        newHighscoreText.transform.Translate(-Screen.width, 0, 0);
        youBeatThisGameText.transform.Translate(-Screen.width, 0, 0);

        fontWhite = new GUIStyle();
        fontWhite.fontSize = 25;

        aktuellesLvl = PlayerPrefs.GetInt("Level");

        //welche Highscore ist zu welchem Level
        if (aktuellesLvl == 1)
        {
            levelHighscore = "Highscore1";
        }
        else if (aktuellesLvl == 2)
        {
            levelHighscore = "Highscore2";
        }
        else if (aktuellesLvl == 3)
        {
            levelHighscore = "Highscore3";
        }
        else if (aktuellesLvl == 4)
        {
            levelHighscore = "Highscore4";
        }
        else if (aktuellesLvl == 5)
        {
            levelHighscore = "Highscore5";
        }
    }

    void FixedUpdate()
    {
        if (!GetComponent<GameOver>().gameOver)
        {
            // Inside FixedUpdate, Time.deltaTime gives the fixed step length.
            timer += Time.deltaTime;
        }

        System.TimeSpan time = System.TimeSpan.FromSeconds(timer);

        if (!GetComponent<GameOver>().gameOver)
        {
            // After game over the timer and this text freeze, but the comparisons below still run
            // every step.
            timerFormatted = string.Format("{0:D2}h:{1:D2}m:{2:D2}s:{3:D3}ms", time.Hours, time.Minutes, time.Seconds, time.Milliseconds);
        }

        zerlegung = PlayerPrefs.GetString(levelHighscore);

        //Highscore High
        if (PlayerPrefs.GetString(levelHighscore) == "00h:00m:00s:000ms")
        {
            newHighscoreText.SetActive(false);
        }


        // Hours, minutes, seconds and milliseconds start at offsets 0, 4, 8 and 12, and only the
        // first millisecond digit is compared. E.g. stored "00h:00m:42s:500ms" against a current
        // 42.6 s: hours, minutes and seconds are equal and 6 >= 5, so the highscore is rewritten.
        if (time.Hours > int.Parse(zerlegung.Substring(0, 2)))
        {
            NewHighscore();
        }
        else if (time.Hours == int.Parse(zerlegung.Substring(0, 2)))
        {
            if (time.Minutes > int.Parse(zerlegung.Substring(4, 2)))
            {
                NewHighscore();
            }
            else if (time.Minutes == int.Parse(zerlegung.Substring(4, 2)))
            {
                if (int.Parse(timerFormatted.Substring(8, 2)) > int.Parse(zerlegung.Substring(8, 2)))
                {
                    NewHighscore();
                }
                else if (int.Parse(timerFormatted.Substring(8, 2)) == int.Parse(zerlegung.Substring(8, 2)) && int.Parse(timerFormatted.Substring(12, 1)) >= int.Parse(zerlegung.Substring(12, 1)))
                {
                    NewHighscore();
                }

            }
        }


        //Sobald man in einem Level über 1 Minute ueberlebt hat darf der naechste Level freigeschalten werden
        if (time.Minutes >= 1)
        {
            YouBeatThisLevel();
        }

        timertext.text = "<mspace=23>" + timerFormatted + "</mspace>";
    }

    void NewHighscore()
    {
        PlayerPrefs.SetString(levelHighscore, timerFormatted);
        // Screen.width / 192 is integer division: a width of 1920 moves the banner 20 per call,
        // and widths under 192 do not move it.
        newHighscoreText.transform.position = new Vector3(newHighscoreText.transform.position.x + Screen.width / 192 * 2, newHighscoreText.transform.position.y, newHighscoreText.transform.position.z);

        if (einmalHighScoreSound && PlayerPrefs.GetString("Geräusche") == "ON")
        {
            audioPlay.Play();
        }
        // Cleared after the first call, so the sound plays once per scene load even though the
        // save repeats every step.
        einmalHighScoreSound = false;
    }

    void YouBeatThisLevel()
    {
        youBeatThisGameText.transform.position = new Vector3(youBeatThisGameText.transform.position.x + Screen.width / 192 * 2, youBeatThisGameText.transform.position.y, youBeatThisGameText.transform.position.z);

        if (einmalYouBeatSound && PlayerPrefs.GetString("Geräusche") == "ON")
        {
            audioPlay.Play();
        }
        einmalYouBeatSound = false;
    }



}
