/*
 * Moves snakes over 150 floor tiles laid out in rows of 10 (index = row * 10 + column) and
 * repaints every tile each physics step. Tiles are white, the four corners get portalMaterial,
 * snake bodies are black and heads red. startSchlange holds ten tile indices per snake slot, tail
 * first and head last, with -1 for empty cells. schlangenEnde and schlangenVorEnde track each head
 * and the tile it came from. A new snake starts at a random corner every 200 steps.
 */
using System.Collections;
using UnityEngine;

public class SnakeAbyss : MonoBehaviour
{
    /// <summary>
    /// Slot k spans positions k*10 to k*10+9, and position k*10+9 holds its head.
    /// </summary>
    ArrayList startSchlange = new ArrayList();
    int anzahlSchlangen = 1;
    int gesamtAnzahlSchlangen = 12;
    /// <summary>
    /// Steps between new snakes; with 12 slots they appear at steps 200, 400, up to 2200.
    /// </summary>
    float einflussZeit1 = 200f; 
    int einflussZeit3 = 30;

    public int random;

    public GameObject[] zufälligeBodenplatte;
    public GameObject player1;
    public GameObject player2;
    public GameObject levelManager;
    public Material portalMaterial;

    public float uniTimer;
    public float timer;

    const int anzahlPlatten = 150;

    int[] schlangenEnde;
    int[] schlangenVorEnde;

    /// <summary>
    /// Per-snake move interval in steps, starting at 40; a snake moves when uniTimer is a multiple
    /// of it.
    /// </summary>
    float[] einflussZeit2;

    int randomNumber;

    void Start()
    {
        schlangenEnde = new int[gesamtAnzahlSchlangen];
        schlangenVorEnde = new int[gesamtAnzahlSchlangen];

        zufälligeBodenplatte = new GameObject[anzahlPlatten];
        startSchlange.Add(54);
        startSchlange.Add(53);
        startSchlange.Add(43);
        startSchlange.Add(33);
        startSchlange.Add(34);
        startSchlange.Add(35);
        startSchlange.Add(36);
        startSchlange.Add(46);
        startSchlange.Add(56);
        startSchlange.Add(66);

        einflussZeit2 = new float[gesamtAnzahlSchlangen];

        for (var i = 0; i < gesamtAnzahlSchlangen; i++)
        {
            einflussZeit2[i] = 40f;
        }

        // Fills slots 1 to 11 with -1, so the list holds 120 entries before those snakes exist.
        for (var i = 0; i < (gesamtAnzahlSchlangen - 1) * 10; i++)
        {
            startSchlange.Add(-1);
        }

        schlangenVorEnde[0] = 56;
        schlangenEnde[0] = 66;

        for (var i = 0; i < anzahlPlatten; i++)
        {
            zufälligeBodenplatte[i] = gameObject.transform.GetChild( i).gameObject;
        }

    }

    void FixedUpdate()
    {
        // Alle relevanten Timer der Schlangen
        uniTimer = uniTimer + 1;
        timer = timer + 1;

        for (var ii = 0; ii < anzahlSchlangen; ii++)
        {
            // Lowers the interval by one, down to 10. Since timer becomes 0 here, every later
            // snake in this loop also passes the check this step, and einflussZeit3 rises once for
            // each.
            if ((timer % einflussZeit3 == 0) && (einflussZeit2[ii] > 10))
            {
                einflussZeit2[ii]--;
                timer = 0;
                einflussZeit3++; // schlangen werden im Tiempo immer schneller
            }

            // Ziellos bewegende Schlangen (um statische zu vermeinden)
            for (var i = 0; i == 0;)
            {
                // Redraws until the move neither leaves the grid nor returns to schlangenVorEnde;
                // head 66 after 56 rejects 4, since 66 == 56 + 10.
                random = Random.Range(0, 4) + 1;

                if (random == 1)
                {
                    if (((schlangenEnde[ii] % 10) != 0) && (schlangenEnde[ii] != schlangenVorEnde[ii] + 1))
                    {
                        i = 1;
                    }
                }
                else if (random == 2)
                {
                    if (((schlangenEnde[ii] % 10) != 9) && (schlangenEnde[ii] != schlangenVorEnde[ii] - 1))
                    {
                        i = 1;
                    }
                }
                else if (random == 3)
                {
                    if ((schlangenEnde[ii] < 140) && (schlangenEnde[ii] != schlangenVorEnde[ii] - 10))
                    {
                        i = 1;
                    }
                }
                else
                {
                    if ((schlangenEnde[ii] > 9) && (schlangenEnde[ii] != schlangenVorEnde[ii] + 10))
                    {
                        i = 1;
                    }
                }
            }

            // Um die Schlangen etwas entschleunigen zu lassen
            if ((uniTimer % einflussZeit2[ii]) == 0)
            {
                // random 1 = rechts; 2 = links; 3 = unten; 4 = oben;
                if (random == 1)
                {
                    schlangenVorEnde[ii] = schlangenEnde[ii];
                    // RemoveAt drops the slot's oldest entry, leaving nine, so the Insert at
                    // k*10+9 appends the new head without shifting other slots; snake 0 going 3
                    // from 66 drops 54 and appends 76.
                    startSchlange.RemoveAt(ii * 10);
                    startSchlange.Insert((ii * 10) + 9, schlangenEnde[ii] - 1);
                    schlangenEnde[ii] = schlangenEnde[ii] - 1;
                }
                else if (random == 2)
                {
                    schlangenVorEnde[ii] = schlangenEnde[ii];
                    startSchlange.RemoveAt(ii * 10);
                    startSchlange.Insert((ii * 10) + 9, schlangenEnde[ii] + 1);
                    schlangenEnde[ii] = schlangenEnde[ii] + 1;
                }
                else if (random == 3)
                {
                    schlangenVorEnde[ii] = schlangenEnde[ii];
                    startSchlange.RemoveAt(ii * 10);
                    startSchlange.Insert((ii * 10) + 9, schlangenEnde[ii] + 10);
                    schlangenEnde[ii] = schlangenEnde[ii] + 10;
                }
                else if (random == 4)
                {
                    schlangenVorEnde[ii] = schlangenEnde[ii];
                    startSchlange.RemoveAt(ii * 10);
                    startSchlange.Insert((ii * 10) + 9, schlangenEnde[ii] - 10);
                    schlangenEnde[ii] = schlangenEnde[ii] - 10;
                }
                else
                {
                    print("wurde hier etwa gehackt?"); //debug
                }
            }
        }

        // Alle Bodenplatten bemalen
        for (var i = 0; i < anzahlPlatten; i = i + 1)
        {
            
            // These four indices are the grid corners, where new snakes start.
            if (
            (i != 0) &&
            (i != 9) &&
            (i != 140) &&
            (i != 149)
            )
            {
                zufälligeBodenplatte[i].GetComponent<Renderer>().material.color = new Color(1, 1, 1);
            }
            else
            {
                zufälligeBodenplatte[i].GetComponent<Renderer>().material = portalMaterial;
            }

            for (var ii = 0; ii < gesamtAnzahlSchlangen*10; ii = ii + 1)
            {
                if ((int)startSchlange[ii] == i)
                {
                    // A slot's last position is a head, painted red. Body tiles turn black but
                    // never overwrite red, so red wins wherever a head and a body share a tile.
                    if(ii % 10 == 9)
                    {
                        zufälligeBodenplatte[i].GetComponent<Renderer>().material = null;
                        zufälligeBodenplatte[(int)startSchlange[ii]].GetComponent<Renderer>().material.color = new Color(1, 0, 0);
                    }
                    else if(zufälligeBodenplatte[(int)startSchlange[ii]].GetComponent<Renderer>().material.color != new Color(1, 0, 0))
                    {
                        zufälligeBodenplatte[(int)startSchlange[ii]].GetComponent<Renderer>().material.color = new Color(0, 0, 0);
                    }
                }
            }
        }

        // Neue Schlangen erstellen und Startplatten bemalen
        if ((uniTimer % einflussZeit1) == 0f && (uniTimer <= (einflussZeit1 * gesamtAnzahlSchlangen) - 1))
        {
            // The count stays equal to slot index k = uniTimer / 200 plus one, so the new snake
            // moves from the next step on.
            anzahlSchlangen = anzahlSchlangen + 1;
            if(Random.Range(0, 2) == 0)
            {
                // Random.Range(0, 2) gives 0 or 1, so this picks corner 0 or 9 and the else branch
                // picks 140 or 149.
                randomNumber = Random.Range(0, 2) * 9;
            }
            else
            {
                randomNumber = Random.Range(0, 2)*9 + 140;
            }
            schlangenEnde[(int)uniTimer / (int)einflussZeit1] = randomNumber;
            // Insert shifts every later entry one place, keeping nine -1 cells before the head.
            // Each move then removes one -1, so the snake grows from one tile to ten after nine
            // moves.
            startSchlange.Insert(((int)uniTimer / (int)einflussZeit1) * 10 + 9, schlangenEnde[(int)uniTimer / (int)einflussZeit1]);
            zufälligeBodenplatte[randomNumber].GetComponent<Renderer>().material = null;
            zufälligeBodenplatte[randomNumber].GetComponent<Renderer>().material.color = new Color(1, 0, 0);
            print("BEMALUNG!"); //debug
        }
        
    }
}
