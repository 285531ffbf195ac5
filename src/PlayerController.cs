/*
 * Moves a player's rigidbody from the mapped keys each fixed step; the GameObject name, "Player"
 * or "Player2", selects which key set is read. Ground contact is tracked by falling. It is set
 * true at the end of each step and cleared by OnCollisionStay while the player touches a collider
 * other than the listed walls and objects. So forces and jumps use the contact state from the
 * previous step.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public float keySensitivity = 7f;
    public float dx;
    public float dy;
    public float jump;
    int JumpStärke = 1000;

    bool falling;
    Rigidbody rb;
    bool getAxisDown;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    void FixedUpdate()//FixedUpdate Framefrequenz ist unabhängig
    {
        if (gameObject.TryGetComponent(out Rigidbody rb))
        {
            if (rb.IsSleeping())
            {
                rb.WakeUp();
            }
        }

        if (gameObject.name == "Player")//Spieler wird erkannt
        {


            // bool.GetHashCode gives 1 for true and 0 for false, so dx is -0.2, 0 or 0.2; holding
            // both Left and Right cancels to 0.
            dx = (-1 * GameInputManager.GetKey("Player1Left").GetHashCode() + GameInputManager.GetKey("Player1Right").GetHashCode()) * 0.2f;
            dy = (GameInputManager.GetKey("Player1Up").GetHashCode() + -1 * GameInputManager.GetKey("Player1Down").GetHashCode()) * 0.2f;

            if (!falling)//Man muss stehen
            {
                // getAxisDown blocks a second jump until the key is released; a grounded player
                // holding jump gets an upward force of 0.28 * 1000 = 280 once.
                if (!getAxisDown)//nicht gedrueckt aus letztem Frame
                {
                    jump = GameInputManager.GetKey("Player1Jump").GetHashCode() * 0.28f;
                    rb.AddForce(dx, jump * JumpStärke, dy);
                    getAxisDown = true;
                }
            }
            if (GameInputManager.GetKey("Player1Jump").GetHashCode() == 0)
            {
                getAxisDown = false;
            }
        }




        if (gameObject.name == "Player2")//Spieler wird erkannt
        {
            dx = (-1 * GameInputManager.GetKey("Player2Left").GetHashCode() + GameInputManager.GetKey("Player2Right").GetHashCode()) * 0.2f;
            dy = (GameInputManager.GetKey("Player2Up").GetHashCode() + -1 * GameInputManager.GetKey("Player2Down").GetHashCode()) * 0.2f;

            if (!falling)//Man muss stehen
            {
                if (!getAxisDown)//nicht gedrueckt aus letztem Frame
                {
                    jump = GameInputManager.GetKey("Player2Jump").GetHashCode() * 0.28f;
                    rb.AddForce(dx, jump * JumpStärke, dy);
                    getAxisDown = true;
                }
            }
            if (GameInputManager.GetKey("Player2Jump").GetHashCode() == 0)
            {
                getAxisDown = false;
            }
        }

        // Grounded movement force is 100 times dx and dy, e.g. 20 for a held Right; in the air it
        // is halved.
        if (!falling)
        {
            rb.AddForce(dx * 100, 0, dy * 100); //rechts und links, oben und unten
        }
        else
        {
            rb.AddForce(dx * 50, 0, dy * 50);
        }

        falling = true;
    }

    void OnCollisionStay(Collision collision)//erkennt Kollision und von wem die Kollision ausgeht
    {
        // Touching one of these named colliders keeps falling true, so walls and objects do not
        // count as ground.
        if (collision.collider.name != "Wall 1" && collision.collider.name != "Wall 2" && collision.collider.name != "Wall 3" && collision.collider.name != "Wall 4" && collision.collider.name != "Cube" && collision.collider.name != "Object(Clone)")//Wenn die Kollision von der Mauer /Objekt ausgeht, ist der Cube auf dem Boden
        {
            falling = false;
        }
    }





}
