using UnityEngine;

/// <summary>
/// Sits on a player; standing on a red plane starts a five-tick countdown, then marks that player
/// dead and destroys it.
/// </summary>
public class CrushPlayer : MonoBehaviour
{
    public GameObject levelManager;
    public AudioSource audioPlay;
    public bool touchGround; 
    int timer1;
    int timerPlus1;
    int timer2;
    int timerPlus2;

    //Initiale Zuweisung der Soundkomponente
    void Start()
    {
        audioPlay = GetComponent<AudioSource>();
    }

    void FixedUpdate()
    {
        timer1 = timer1 + timerPlus1;
        timer2 = timer2 + timerPlus2;

        //Timer hilft dabei nicht sofort den Player zu degradieren, sondern 5 Ticks abzuwarten.
        //Gibt dadurch auch Zeit den Bodenplatten entgegenzuwirken.
        if (timer1 == 5)
        {
            levelManager.GetComponent<GameOver>().player1dead = true;
            print("PLAYER 1 DIED"); //debug
            Destroy(gameObject);
        }
        if (timer2 == 5)
        {
            levelManager.GetComponent<GameOver>().player2dead = true;
            print("PLAYER 2 DIED"); //debug
            Destroy(gameObject);
        }

        //Überprüft der First Tod
        if (levelManager.GetComponent<GameOver>().player1dead == true && levelManager.GetComponent<GameOver>().player2dead == false)
        {
            levelManager.GetComponent<GameOver>().firstDeath = 1;
        }
        else if (levelManager.GetComponent<GameOver>().player1dead == false && levelManager.GetComponent<GameOver>().player2dead == true)
        {
            levelManager.GetComponent<GameOver>().firstDeath = 2;
        }
    }

    //Jegliches Verhalten bei Berührung der explodierenden Bodenplatte mit Spielern/Touching von Weiß auf Grün:
    void OnCollisionStay(Collision collision)
    {
        //Platten die den roten Todes-Status haben
        if (collision.gameObject.GetComponent<Renderer>().material.color == new Color(1, 0, 0) && collision.gameObject.name == "Plane")
        {
            //Falls Platten Player berühren wird der jeweilige Timer gestartet
            if (gameObject.name == "Player")
            {
                timerPlus1 = 1;
                //spielt Sound falls nicht bereits aktiv
                if (PlayerPrefs.GetString("Geräusche") == "ON" && audioPlay.isPlaying == false)
                {
                    audioPlay.Play();
                }
            }
            if (gameObject.name == "Player2")
            {
                timerPlus2 = 1;
                //spielt Sound falls nicht bereits aktiv
                if (PlayerPrefs.GetString("Geräusche") == "ON" && audioPlay.isPlaying == false)
                {
                    audioPlay.Play();
                }
            }

            //Deactivate current collider upon stepping on top for multiple hits etc
            Destroy(gameObject.GetComponent<Collider>());
        }

        //Berühren des explodierenden Würfels
        if (collision.gameObject.GetComponent<Renderer>().material.color != new Color(1, 0, 0))
        {
            if (collision.gameObject.name == "Plane" || collision.gameObject.name == "Platte")
            {
                touchGround = true;
            }

        }
    }

    void OnCollisionExit(Collision collision)
    {
        // Leaving any object clears the flag, even while still touching another.
        touchGround = false;
    }
}
