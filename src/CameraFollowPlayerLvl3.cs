using UnityEngine;

/// <summary>
/// Camera for the falling-floor level: follows player 1, in multiplayer centres between both
/// players, and marks a player dead once below y = -10.
/// </summary>
public class CameraFollowPlayerLvl3 : MonoBehaviour
{
    public GameObject player1;
    public GameObject player2;
    public GameObject levelManager;
    public AudioSource audioPlay;
    public float middle;
    Vector3 vector3;
    int soundForPlayer1;
    int soundForPlayer2;

    void Start ()
    {
        audioPlay = GetComponent<AudioSource>();
    }

    void FixedUpdate()
    {
        if (player1 != null)
        {
            //Kamera folgt zentral den Player in Richtung  X- und Zuachse .. noch ohne Geschwindigkeitsberücksichtigung
            vector3 = new Vector3(0, gameObject.transform.position.y-player1.transform.position.y, gameObject.transform.position.z - player1.transform.position.z);
            gameObject.transform.position = player1.transform.position + vector3;

                //Überprüft ob Player ein Collider attached hat
                if (player1.GetComponent<Collider>() != null)
            {
                //Überprüft ob Player unter threshold und über fallthought Abgrund, killt ihn sonst trotz bewegungslosen level
                if(player1.transform.position.y < 0.36f && player1.transform.position.y > -10f)
                {
                    if (levelManager.GetComponent<GameOver>().player2dead)
                    {
                        //CameraHochsetzen
                        vector3 = new Vector3(gameObject.transform.position.x - player1.transform.position.x, 10f, gameObject.transform.position.z - player1.transform.position.z);
                        gameObject.transform.position = player1.transform.position + vector3;
                    }
                }
                //Überprüft ob Player unter threshold
                else if(player1.transform.position.y <= -10f)
                {
                    // Pushes the player a further 10 down each tick, so it never climbs back above
                    // -10.
                    player1.transform.position = player1.transform.position + new Vector3(0f, -10f, 0f);
                    // The sound flag goes 0 to 1 once; the audio block moves it to 2, so the death
                    // sound plays at most once per player.
                    if(soundForPlayer1 == 0)
                    {
                        soundForPlayer1 = 1;
                    }
                    levelManager.GetComponent<GameOver>().player1dead = true;
                    print("PLAYER 1 DIED"); //debug
                }
            }
        }

        // From here on player1 and player2 are read without a null check, so both must still exist
        // in multiplayer.
        if (PlayerPrefs.GetString("Multiplayer") == "ON")
        {
            //Überprüft ob player1 bereits tot ist, falls nein setzt er Haltepunkt zwischen den zwei Spielern
            if (!levelManager.GetComponent<GameOver>().player1dead && !levelManager.GetComponent<GameOver>().player2dead)
            {
                // Example: players at x = 2 and x = 8 give middle = 5.
                middle = (player1.transform.position.x + player2.transform.position.x)/2;
            }
            //Ansonsten setzt er den Haltepunkt auf den ersten toten Spieler
            else if(!levelManager.GetComponent<GameOver>().player2dead)
            {
                // Reached only when player 1 is dead and player 2 is alive; middle then follows
                // player 2 alone.
                middle = player2.transform.position.x;
            }

            if (player2 != null)
            {
                if (!levelManager.GetComponent<GameOver>().player2dead)
                {
                    //Kamera geht auf Mittelpunkt zwischen den zwei Schlangen über die man bereits verfügt und zentriert auf die Spieler
                    vector3 = new Vector3(0, gameObject.transform.position.y - player2.transform.position.y, gameObject.transform.position.z - player2.transform.position.z);
                    // Only x is replaced by middle; height and depth keep the offset to player 2.
                    gameObject.transform.position = new Vector3(middle, player2.transform.position.y, player2.transform.position.z) + vector3;
                }

                //Überprüft ob Player ein Collider attached hat
                if (player2.GetComponent<Collider>() != null)
                {
                    //Überprüft ob Player unter threshold und über fallthought Abgrund, killt ihn sonst trotz bewegungslosen level
                    if (player2.transform.position.y < 0.36f && player2.transform.position.y > -10f)
                    {
                        if (levelManager.GetComponent<GameOver>().player1dead)
                        {
                            //CameraHochsetzen
                            vector3 = new Vector3(gameObject.transform.position.x - player2.transform.position.x, 10f, gameObject.transform.position.z - player2.transform.position.z);
                            gameObject.transform.position = player2.transform.position + vector3;
                        }
                    }
                    //Überprüft ob Player unter threshold
                    else if (player2.transform.position.y <= -10f)
                    {
                        // Same as for player 1: the fallen player keeps sinking, so the branch
                        // stays true.
                        player2.transform.position = player2.transform.position + new Vector3(0f, -10f, 0f);
                        if (soundForPlayer2 == 0)
                        {
                            soundForPlayer2 = 1;
                        }
                        levelManager.GetComponent<GameOver>().player2dead = true;
                        print("PLAYER 2 DIED"); //debug
                    }
                }
            }
        }

        // Sounds wait while the setting is off and play as soon as it is turned on, because the
        // flag stays at 1.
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
