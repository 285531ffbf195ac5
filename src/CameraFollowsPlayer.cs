/*
 * Tracks up to two players each fixed step. While a player falls through a band below the
 * platform, the camera moves down with it. Once the player passes -manuellY, it is pushed further
 * down and marked dead in the level manager's GameOver. In multiplayer the camera only follows a
 * faller whose partner is already dead. A per-player counter lets the fall sound play once per
 * death, and only while the "Geräusche" setting is ON.
 */
using UnityEngine;

public class CameraFollowsPlayer : MonoBehaviour
{
    public GameObject player1;
    public GameObject player2;
    public GameObject levelManager;

    AudioSource audioPlay;
    /// <summary>
    /// Height the camera keeps above a followed player; negated, it is also the depth at which that
    /// player counts as dead.
    /// </summary>
    public float manuellY;

    Vector3 vector3;

    /// <summary>
    /// Sound state per player: 0 means no death yet, 1 means a sound is pending, 2 means it has
    /// played.
    /// </summary>
    int soundForPlayer1;
    int soundForPlayer2;


    void Start()
    {
        audioPlay = GetComponent<AudioSource>();
    }

    void FixedUpdate()
    {
        if (player1 != null)
        {
            if (player1.transform.position.y < -1 && player1.transform.position.y > -manuellY)//Abstand zur Plattform/ Größe des Spielers
            {
                if (PlayerPrefs.GetString("Multiplayer") == "ON")
                {
                    if (levelManager.GetComponent<GameOver>().player2dead)
                    {
                        // Keeps the camera's own x and z and sets its y to the player's y plus
                        // manuellY; e.g. a player at y -3 with manuellY 10 puts the camera at y 7.
                        vector3 = new Vector3(this.gameObject.transform.position.x - player1.transform.position.x, manuellY, this.gameObject.transform.position.z - player1.transform.position.z);
                        this.gameObject.transform.position = player1.transform.position + vector3;
                    }
                }
                else
                {
                    vector3 = new Vector3(this.gameObject.transform.position.x - player1.transform.position.x, manuellY, this.gameObject.transform.position.z - player1.transform.position.z);
                    this.gameObject.transform.position = player1.transform.position + vector3;
                }

            }
            else if (player1.transform.position.y <= -manuellY)
            {
                // Moving the player 4 further down each step keeps it below the threshold, so this
                // branch repeats and the following branch above no longer applies.
                player1.transform.position = new Vector3(player1.transform.position.x, player1.transform.position.y - 4, player1.transform.position.z);

                if (soundForPlayer1 == 0)
                {
                    soundForPlayer1 = 1;
                }

                levelManager.GetComponent<GameOver>().player1dead = true;
                print("PLAYER 1 DIED");
            }
        }


        if (PlayerPrefs.GetString("Multiplayer") == "ON")///////////Zweiter Spieler
        {
            if (player2 != null)
            {
                if (player2.transform.position.y < -2.5f && player2.transform.position.y > -manuellY)//Abstand zur Plattform/ Größe des Spielers
                {
                    if (levelManager.GetComponent<GameOver>().player1dead)
                    {
                        vector3 = new Vector3(this.gameObject.transform.position.x - player2.transform.position.x, manuellY, this.gameObject.transform.position.z - player2.transform.position.z);
                        this.gameObject.transform.position = player2.transform.position + vector3;
                    }

                }
                else if (player2.transform.position.y <= -manuellY)
                {
                    player2.transform.position = new Vector3(player2.transform.position.x, player2.transform.position.y - 10, player2.transform.position.z);

                    if (soundForPlayer2 == 0)
                    {
                        soundForPlayer2 = 1;
                    }

                    levelManager.GetComponent<GameOver>().player2dead = true;
                    print("PLAYER 2 DIED");
                }
            }
        }

        // Pending sounds stay at 1 while sounds are OFF; moving to 2 after playing stops the sound
        // from repeating.
        if (PlayerPrefs.GetString("Geräusche") == "ON")
        {

            if (soundForPlayer1 == 1)
            {
                audioPlay.Play();
                soundForPlayer1 = 2;
            }

            if (soundForPlayer2 == 1)
            {
                audioPlay.Play();
                soundForPlayer2 = 2;
            }
        }


    }
}
