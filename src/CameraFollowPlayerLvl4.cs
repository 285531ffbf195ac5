/*
 * Keeps the camera's x and z fixed while setting its height 10 above player1, or in multiplayer
 * above the higher living player. A player at y -10 or lower is flagged dead in the GameOver
 * component on levelManager, and the AudioSource plays once per death while the Geräusche
 * preference is ON.
 */
using UnityEngine;

public class CameraFollowPlayerLvl4 : MonoBehaviour
{
    public GameObject player1; 
    public GameObject player2; 
    public GameObject levelManager; 
    public AudioSource audioPlay; 
    Vector3 vector3;
    public float heighest;
    int soundForPlayer1;
    int soundForPlayer2;

    // Use this for initialization
    void Start ()
    {
	
    }

    void FixedUpdate()
    {
        //Sorgt dafür dass die Kamera immer zentriert über der höchsten Spielfigur bleibt,
        //beide Players concidered
        if (!levelManager.GetComponent<GameOver>().player1dead && !levelManager.GetComponent<GameOver>().player2dead)
        {
            // While both players live, the reference height is the higher y; players at y 2 and 5
            // give 5.
            heighest = Mathf.Max(player1.transform.position.y, player2.transform.position.y);
        }
        else if (levelManager.GetComponent<GameOver>().player1dead && !levelManager.GetComponent<GameOver>().player2dead)
        {
            // After player1 dies only player2 counts; once both are dead, heighest keeps its last
            // value.
            heighest = player2.transform.position.y;
        }

        // Once player1 is at -10 or below, the else branch runs every step, sinking it 10 more
        // each time and setting player1dead again.
        if (player1 != null)
        {
            //Nur relevant falls player sich unter threshold befinden, sonst gibt es Bugs in der Bewegung
            if (player1.transform.position.y > -10f)
            {
                //Zentriert Kameraposition über player1
                vector3 = new Vector3(gameObject.transform.position.x - player1.transform.position.x, 10f, gameObject.transform.position.z - player1.transform.position.z);
                // Adding the offset back cancels the x and z terms, so only the height changes:
                // player1 at y 3 puts the camera at y 13.
                gameObject.transform.position = player1.transform.position + vector3;
            }
            else
            {
                //Player 1 degradiert wenn er grade stirbt
                player1.transform.position = player1.transform.position + new Vector3(0f, -10f, 0f);
                if (soundForPlayer1 == 0)
                {
                    soundForPlayer1 = 1;
                }
                levelManager.GetComponent<GameOver>().player1dead = true;
            }
        }

        //Siehe oben für player1
        if (PlayerPrefs.GetString("Multiplayer") == "ON" && player2 != null)
        {
            if (player2.transform.position.y > -10f)
            {
                if (!levelManager.GetComponent<GameOver>().player2dead)
                {
                    vector3 = new Vector3(gameObject.transform.position.x - player2.transform.position.x, 10f, gameObject.transform.position.z - player2.transform.position.z);
                    // This runs after the player1 block, so in multiplayer this height wins:
                    // heighest + 10, with the camera's own x and z kept.
                    gameObject.transform.position = new Vector3(player2.transform.position.x, heighest, player2.transform.position.z) + vector3;
                }
            }
            else
            {
                player2.transform.position = player2.transform.position + new Vector3(0f, -10f, 0f);
                if (soundForPlayer2 == 0)
                {
                    soundForPlayer2 = 1;
                }
                levelManager.GetComponent<GameOver>().player2dead = true;
            }
        }

        // Each sound flag goes 0 (none), 1 (due), 2 (played) and only leaves 0 once, so each death
        // sound plays at most once.
        if (PlayerPrefs.GetString("Geräusche") == "ON")
        {
            if (soundForPlayer1 == 1)
            {
                audioPlay = GetComponent<AudioSource>();
                audioPlay.Play();
                soundForPlayer1 = 2;
            }
            if (soundForPlayer2 == 1)
            {
                audioPlay = GetComponent<AudioSource>();
                audioPlay.Play();
                soundForPlayer2 = 2;
            }
        }
    }
}
