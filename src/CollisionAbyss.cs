/*
 * Removes the collider of anything touching this object while its color is black, and starts a
 * per-player step counter for objects named Player or Player2. At 20 steps the AudioSource plays
 * if Geräusche is ON; at 40 the player is flagged dead in GameOver and destroyed.
 */
using UnityEngine;

public class CollisionAbyss : MonoBehaviour
{
    public GameObject levelManager;
    public AudioSource audioPlay;
    int timer1;
    int timerPlus1;
    int timer2;
    int timerPlus2;
    public GameObject player;
    public GameObject player2;

    void Start()
    {
    }

    void FixedUpdate()
    {
        timer1 = timer1+ timerPlus1;
        timer2 = timer2+ timerPlus2;

        // Equality makes this fire once; the counter keeps rising past 40.
        if (timer1 == 40)
        {
            levelManager.GetComponent<GameOver>().player1dead = true;
            Destroy(player);
            print("PLAYER 1 DIED");
        }
        if (timer2 == 40)
        {
            levelManager.GetComponent<GameOver>().player2dead = true;
            Destroy(player2);
            print("PLAYER 2 DIED");
        }

        if (PlayerPrefs.GetString("Geräusche") == "ON")
        {
            if (timer1 == 20)
            {
                audioPlay = GetComponent<AudioSource>();
                audioPlay.Play();
            }
            if (timer2 == 20)
            {
                audioPlay = GetComponent<AudioSource>();
                audioPlay.Play();
            }
        }
    }

    void OnCollisionStay(Collision collision)
    {
        if (gameObject.GetComponent<Renderer>().material.color == new Color(0f, 0f, 0f))
        {
            Destroy(collision.collider);
            if (collision.gameObject.name == "Player")
            {
                timerPlus1 = 1;
            }
            if (collision.gameObject.name == "Player2")
            {
                timerPlus2 = 1;
            }
        }
    }
}
