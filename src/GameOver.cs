/*
 * Decides when a level ends and fades in the end-of-level UI. Death flags are set from outside, by
 * the camera script. Each fixed step records who died first, raises alpha once the game is over,
 * and picks the info message from the current level's stored highscore. In multiplayer the winner
 * text replaces that message.
 */
using UnityEngine;
using TMPro;

public class GameOver : MonoBehaviour
{
    public bool gameOver;
    public bool player1dead;
    public bool player2dead;
    /// <summary>
    /// Stays 0 until a death; it is set only while exactly one player is dead, so it keeps the
    /// first death's value after both die.
    /// </summary>
    public int firstDeath;

    public GameObject lost;
    public GameObject closeNextLevel;
    public TextMeshProUGUI info;
    public float alpha;

    int aktuellesLvl;
    string timerFormatted;



    void Start()
    {
        lost.GetComponent<CanvasRenderer>().SetColor(new Color(1, 1, 1, 0));
        closeNextLevel.GetComponent<CanvasRenderer>().SetColor(new Color(1, 1, 1, 0));
        info.GetComponent<CanvasRenderer>().SetColor(new Color(1, 1, 1, 0));

        aktuellesLvl = PlayerPrefs.GetInt("Level");
    }


    void FixedUpdate()
    {
        if (player1dead && !player2dead)
        {
            firstDeath = 1;
        }

        if (!player1dead && player2dead)
        {
            firstDeath = 2;
        }

        if (gameOver)
        {
            // Alpha rises 0.02 per fixed step, so full opacity is reached after 50 steps.
            alpha += 0.02f;
        }


        timerFormatted = PlayerPrefs.GetString("Highscore" + aktuellesLvl.ToString());

        lost.GetComponent<CanvasRenderer>().SetColor(new Color(1, 1, 1, alpha));

        // The lock hint fades in only when the stored highscore has zero hours and zero minutes,
        // meaning the next level is still locked.
        if (int.Parse(timerFormatted.Substring(0, 2)) <= 0 && int.Parse(timerFormatted.Substring(4, 2)) <= 0)
        {
            closeNextLevel.GetComponent<CanvasRenderer>().SetColor(new Color(1, 1, 1, alpha));
        }

        info.GetComponent<CanvasRenderer>().SetColor(new Color(1, 1, 1, alpha));

        // && binds tighter than ||, so the game ends on player 1's death in single-player, or once
        // both players are dead.
        if ((player1dead && PlayerPrefs.GetString("Multiplayer") == "OFF" || player1dead && player2dead))
        {
            gameOver = true;

            if (int.Parse(timerFormatted.Substring(0, 2)) > 0 || int.Parse(timerFormatted.Substring(4, 2)) > 0)
            {
                info.text = "Try again! :) \n (or go to the next level)";

                if (aktuellesLvl == 5)
                {
                    info.text = "Try again! :) \n (or finish the game)";
                }

            }
            else
            {
                info.text = "Your highscore must be at least \n 1 Min to unlock the next level";

                if (aktuellesLvl == 5)
                {
                    info.text = "Your highscore must be at least \n 1 Min to finish the game";
                }

            }

        }

        // Runs after the block above, so in multiplayer this winner text overrides the highscore
        // message; it is also set before game over but stays invisible while alpha is 0.
        if (PlayerPrefs.GetString("Multiplayer") == "ON")
        {
            if (firstDeath == 1)
            {
                print("GAME OVER");
                info.text = "Player 2 wins \n Try again! ";
            }

            if (firstDeath == 2)
            {
                info.text = "Player 1 wins \n Try again!";
            }
        }




    }



}
