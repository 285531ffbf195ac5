/*
 * Anything that hits this object is destroyed; if it is named Player or Player2, that player's
 * dead flag is set on the level manager's GameOver and, with Geräusche "ON", this object's
 * AudioSource plays.
 */
using UnityEngine;

public class CollisionFireObject : MonoBehaviour
{
    public GameObject levelManager;
    public AudioSource audioPlay;

    private void OnCollisionEnter(Collision collision)
    {
        // Destroy is deferred to the end of the frame, so the name checks below still read the hit
        // object.
        Destroy(collision.gameObject);
        if (collision.gameObject.name == "Player")
        {
            levelManager.GetComponent<GameOver>().player1dead = true;
            print("PLAYER 1 DIED");
            if (PlayerPrefs.GetString("Geräusche") == "ON")
            {
                audioPlay = GetComponent<AudioSource>();
                audioPlay.Play();
            }
        }
        if (collision.gameObject.name == "Player2")
        {
            levelManager.GetComponent<GameOver>().player2dead = true;
            print("PLAYER 2 DIED");
            if (PlayerPrefs.GetString("Geräusche") == "ON")
            {
                audioPlay = GetComponent<AudioSource>();
                audioPlay.Play();
            }
        }
    }
}
