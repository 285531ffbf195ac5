/*
 * Shows or hides the lock overlays on levels 2 to 5 every frame from the stored highscores. Level
 * n+1 opens once level n's highscore reaches one minute, and all overlays hide whenever the
 * OnClick component's menustatus is non-zero. Start seeds five zero highscores on first launch.
 */
using UnityEngine;

public class CloseLevels : MonoBehaviour
{
    public GameObject closeLevel2;
    public GameObject closeLevel3;
    public GameObject closeLevel4;
    public GameObject closeLevel5;
    public string timerFormatted;
    public string levelHighscore;



    void Start()
    {
        // Only the presence of Highscore1 is checked; if it is missing, all five keys are written
        // as zero.
        if (!PlayerPrefs.HasKey("Highscore1")) //fuer a neues Spiel
        {
            PlayerPrefs.SetString("Highscore1", "00h:00m:00s:000ms");
            PlayerPrefs.SetString("Highscore2", "00h:00m:00s:000ms");
            PlayerPrefs.SetString("Highscore3", "00h:00m:00s:000ms");
            PlayerPrefs.SetString("Highscore4", "00h:00m:00s:000ms");
            PlayerPrefs.SetString("Highscore5", "00h:00m:00s:000ms");
        }

    }
    void Update()//passiert andauernd
    {
        // Runs i from 1 to 4: each highscore i controls the overlay of level i+1, and Highscore5
        // has no overlay.
        for (int i = 1; i < 5; i++)
        {
            timerFormatted = PlayerPrefs.GetString("Highscore" + i.ToString());

            // Characters 0-1 are hours and 4-5 are minutes; e.g. "00h:01m:05s:000ms" gives 1
            // minute, so the overlay is hidden.
            if (int.Parse(timerFormatted.Substring(0, 2)) > 0 || int.Parse(timerFormatted.Substring(4, 2)) > 0 || GetComponent<OnClick>().menustatus != 0)
            {
                if (i == 1)
                {
                    closeLevel2.SetActive(false);
                }
                if (i == 2)
                {
                    closeLevel3.SetActive(false);
                }
                if (i == 3)
                {
                    closeLevel4.SetActive(false);
                }
                if (i == 4)
                {
                    closeLevel5.SetActive(false);
                }


            }
            //Level schloss zu
            else if (GetComponent<OnClick>().menustatus == 0)
            {
                if (i == 1)
                {
                    closeLevel2.SetActive(true);
                }
                if (i == 2)
                {
                    closeLevel3.SetActive(true);
                }
                if (i == 3)
                {
                    closeLevel4.SetActive(true);
                }
                if (i == 4)
                {
                    closeLevel5.SetActive(true);
                }
            }
        }
    }
}
