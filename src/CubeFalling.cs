using UnityEngine;

/// <summary>
/// Drops cubes onto 80 floor slots so towers grow, with a red death plane under each falling cube
/// and a coloured plane on top.
/// </summary>
public class CubeFalling : MonoBehaviour
{
    /// <summary>
    /// Ticks between single-cube spawns; falls by 1 every 74 ticks down to 2.
    /// </summary>
    float einflussZeit1 = 25;
    /// <summary>
    /// Fall speed per tick; rises by 0.002 every 100 ticks up to about 0.15.
    /// </summary>
    float einflussZeit2 = 0.05f;
    /// <summary>
    /// Tick when pattern spawns start; the other patterns follow at +1000, +2000 and +3000.
    /// </summary>
    float einflussZeit3 = 2000;
    int anzahlCubes = 80;
    public int randomIndex;
    public int randomIndexNeo;
    public GameObject[] zufälligeBodenplatte;
    public GameObject[] zufälligerWürfel;
    public GameObject[] planeüberWürfel;
    public GameObject[] tödlichePlane;
    public GameObject Player;
    public float fallSpeed;
    public float[] cubeTürme;
    public float[] actualTürme;
    public float höchsterTurm;
    public float kleinsterTurm;
    public float abstandMaxMinTurm;

    public float uniTimer;
    // 0 = aktiv; 1 = wird aktiviert; 2 = explodiert
    public int[] status;
    bool wdh;

    void Start()
    {
        //Init der Arrays
        status = new int[anzahlCubes];
        cubeTürme = new float[anzahlCubes];
        actualTürme = new float[anzahlCubes];
        zufälligeBodenplatte = new GameObject[anzahlCubes];
        zufälligerWürfel = new GameObject[anzahlCubes];
        planeüberWürfel = new GameObject[anzahlCubes];
        tödlichePlane = new GameObject[anzahlCubes];

        //ZufälligeBodenplatte wird mit den Gameobjects für jeden einzelnen Würfel initialisiert.
        for (var ii = 0; ii < anzahlCubes; ii = ii + 1)
        {
            zufälligeBodenplatte[ii] = gameObject.transform.GetChild(ii).gameObject;
        }
    }

    void FixedUpdate()
    {

        //Der erste Random ist getrennt von den anderen, 
        //um zu erreichen dass die Abstände zwischen verschiedenen Türmen nicht zu weit sind
        //(sowie ein paar weitere Änderungen für die Übersicht)
        randomIndex = Random.Range(0, anzahlCubes);

        //Sehr sinnvolles UniTimer zur stetigen Erhöhung von Einfluss1 und 2
        uniTimer = uniTimer + 1;

        if ((uniTimer % 74) == 0 && einflussZeit1 > 2)
        {
            einflussZeit1 = einflussZeit1 - 1;
        }
        if ((uniTimer % 100) == 0 && einflussZeit2 < 0.15)
        {
            einflussZeit2 = einflussZeit2 + 0.002f;
        }

        //Random wird nochmal neu gerechnet falls er höher bleibt als der aktuell kleinste Turm
        wdh = true;
        // When towers differ by more than 2, redraws until the slot is not the tallest; some slot
        // always is lower, so the loop ends.
        while (wdh)
        {
            if (abstandMaxMinTurm > 2)
            {
                if (cubeTürme[randomIndex] == höchsterTurm)
                {
                    randomIndex = Random.Range(0, anzahlCubes);
                }
                else
                {
                    wdh = false;
                }
            }
            else
            {
                wdh = false;
            }
        }
        //Neuer Turm wird in Anbetracht von Einfluss1 erstellt, 
        //ausgeführt wird die Aktion aber erst in im Cube abhängigen Switch Case
        if (((uniTimer % einflussZeit1) == 0) && (uniTimer != 0) && status[randomIndex] == 0)
        {
            status[randomIndex] = 1;
        }

        //-Random für die 500 Muster
        randomIndexNeo = Random.Range(0, anzahlCubes);
        // The index bounds keep index ± 9 inside 0..79.
        if ((uniTimer >= einflussZeit3) && (uniTimer % 10 == 0 && uniTimer != 0 && randomIndexNeo >= 9 && randomIndexNeo + 9 < anzahlCubes && status[randomIndexNeo] == 0
            && status[randomIndexNeo + 1] != 2 && status[randomIndexNeo - 1] != 2 && status[randomIndexNeo + 9] != 2 && status[randomIndexNeo - 9] != 2)
        )
        {
            status[randomIndexNeo] = 5;
            status[randomIndexNeo + 1] = 5;
            status[randomIndexNeo - 1] = 5;
            status[randomIndexNeo + 9] = 5;
            status[randomIndexNeo - 9] = 5;
        }

        //Random für die 400 Muster
        randomIndexNeo = Random.Range(0, anzahlCubes);
        if ((uniTimer >= einflussZeit3 + 1000) && (uniTimer % 10 == 0 && uniTimer != 0 && randomIndexNeo >= 2 && randomIndexNeo + 2 < anzahlCubes && status[randomIndexNeo] == 0
            && status[randomIndexNeo + 1] != 2 && status[randomIndexNeo - 1] != 2 && status[randomIndexNeo + 2] != 2 && status[randomIndexNeo - 2] != 2)
        )
        {
            status[randomIndexNeo] = 5;
            status[randomIndexNeo + 1] = 5;
            status[randomIndexNeo - 1] = 5;
            status[randomIndexNeo + 2] = 5;
            status[randomIndexNeo - 2] = 5;
        }

        //Random für die vertikalen 3er Muster
        randomIndexNeo = Random.Range(0, anzahlCubes);
        if ((uniTimer >= einflussZeit3 + 2000) && (uniTimer % 10 == 0 && uniTimer != 0 && randomIndexNeo >= 18 && randomIndexNeo + 18 < anzahlCubes && status[randomIndexNeo] == 0
            && status[randomIndexNeo + 18] != 2 && status[randomIndexNeo - 18] != 2 && status[randomIndexNeo + 9] != 2 && status[randomIndexNeo - 9] != 2)
        )
        {
            status[randomIndexNeo] = 5;
            status[randomIndexNeo + 18] = 5;
            status[randomIndexNeo - 18] = 5;
            status[randomIndexNeo + 9] = 5;
            status[randomIndexNeo - 9] = 5;
        }

        //-Random für die 3er Muster
        randomIndexNeo = Random.Range(0, anzahlCubes);
        if ((uniTimer >= einflussZeit3 + 3000) && (uniTimer % 2 == 0 && uniTimer != 0 && randomIndexNeo >= 10 && randomIndexNeo + 10 < anzahlCubes && status[randomIndexNeo] == 0
            && status[randomIndexNeo + 10] != 2 && status[randomIndexNeo - 10] != 2)
        )
        {
            status[randomIndexNeo] = 5;
            status[randomIndexNeo + 10] = 5;
            status[randomIndexNeo - 10] = 5;
        }

        //-Random für die 3er Muster nach links unten
        if ((uniTimer >= einflussZeit3 + 3000) && (uniTimer % 2 == 0 && uniTimer != 0 && randomIndexNeo >= 8 && randomIndexNeo + 8 < anzahlCubes && status[randomIndexNeo] == 0
            && status[randomIndexNeo + 8] != 2 && status[randomIndexNeo - 8] != 2)
        )
        {
            status[randomIndexNeo] = 5;
            status[randomIndexNeo + 8] = 5;
            status[randomIndexNeo - 8] = 5;
        }

        //Fallgeschwindigkeit gleich Einfluss2
        fallSpeed = einflussZeit2;

        //Ermittelt den Differenz der aktuell höchsten und kleinsten Türme
        abstandMaxMinTurm = höchsterTurm - kleinsterTurm;

        //Der kleinste und höchste Turm werden bestimmt für eben diese Differenz
        //Und um den höchsten Turm vorübergehend zu bedeckeln (Wenn er zu früh wächst)
        kleinsterTurm = 10000f;
        for (var counter = 0; counter < anzahlCubes; counter = counter + 1)
        {
            höchsterTurm = Mathf.Max(höchsterTurm, actualTürme[counter]);
            kleinsterTurm = Mathf.Min(kleinsterTurm, actualTürme[counter]);
        }

        for (var ii = 0; ii < anzahlCubes; ii = ii + 1)
        {
            //Würfel wird nicht erstellt wenn er der aktuell höchste Turm ist und die Differenz hoch genug ist
            if ((abstandMaxMinTurm <= 2) || (actualTürme[ii] != höchsterTurm) || (status[ii] == 5))
            {
                if (status[ii] == 1 || status[ii] == 5)
                {
                    //Erstellen des eigentlichen Würfels wie auch der Plane die ihn abdeckt,
                    //sowie der Plane die die Todeszone darstellt welche unter der Explosionszone erstellt wird
                    zufälligerWürfel[ii] = GameObject.CreatePrimitive(PrimitiveType.Cube);
                    planeüberWürfel[ii] = GameObject.CreatePrimitive(PrimitiveType.Plane);
                    tödlichePlane[ii] = GameObject.CreatePrimitive(PrimitiveType.Plane);

                    //Verschieben des Würfels an die Position der zufällig ausgesuchten Bodenplatte (mit bestimmten Höhenabstand bezogen auf die Türme)
                    zufälligerWürfel[ii].transform.Translate(
                        zufälligeBodenplatte[ii].transform.position.x,
                        zufälligeBodenplatte[ii].transform.position.y + 12 + höchsterTurm,
                        zufälligeBodenplatte[ii].transform.position.z
                    );

                    //Gleiches Vorgehen wie beim Würfel für Plane, zusätzlich kleiner geskaliert
                    planeüberWürfel[ii].transform.Translate(
                        zufälligeBodenplatte[ii].transform.position.x,
                        zufälligeBodenplatte[ii].transform.position.y + 12.501f + höchsterTurm,
                        zufälligeBodenplatte[ii].transform.position.z
                    );
                    tödlichePlane[ii].transform.Translate(
                        zufälligeBodenplatte[ii].transform.position.x,
                        zufälligeBodenplatte[ii].transform.position.y + 11.499f + höchsterTurm,
                        zufälligeBodenplatte[ii].transform.position.z
                    );

                    //Plane um 180 Grad drehen damit man drunter durch kann.
                    tödlichePlane[ii].transform.Rotate(180, 0, 0);

                    //Skalieren kleine Plane
                    planeüberWürfel[ii].transform.localScale = new Vector3(0.1f, 1f, 0.1f);
                    tödlichePlane[ii].transform.localScale = new Vector3(0.06f, 1f, 0.06f);

                    // Plane wird eingefärbt in einer festgelegten Regel von 9 nachkommazeichen abhänging von ihrem Turm (Plane ist ausschließlich nach dem Basis Cube bezogen)
                    if ((cubeTürme[ii] == 0) || (cubeTürme[ii] % 9.5f == 0))
                    {
                        planeüberWürfel[ii].GetComponent<Renderer>().material.color = new Color(0, 0, 1);
                    }
                    else if ((cubeTürme[ii] == 0.5f) || (cubeTürme[ii] % 9.5f == 1))
                    {
                        planeüberWürfel[ii].GetComponent<Renderer>().material.color = new Color(0, 0.5f, 1);
                    }
                    else if ((cubeTürme[ii] == 1.5f) || (cubeTürme[ii] % 9.5f == 2))
                    {
                        planeüberWürfel[ii].GetComponent<Renderer>().material.color = new Color(0, 1, 0);
                    }
                    else if ((cubeTürme[ii] == 2.5f) || (cubeTürme[ii] % 9.5f == 3))
                    {
                        planeüberWürfel[ii].GetComponent<Renderer>().material.color = new Color(0.5f, 1, 0);
                    }
                    else if ((cubeTürme[ii] == 3.5f) || (cubeTürme[ii] % 9.5f == 4))
                    {
                        planeüberWürfel[ii].GetComponent<Renderer>().material.color = new Color(1, 1, 0);
                    }
                    else if ((cubeTürme[ii] == 4.5f) || (cubeTürme[ii] % 9.5f == 5))
                    {
                        planeüberWürfel[ii].GetComponent<Renderer>().material.color = new Color(1, 0.5f, 0);
                    }
                    else if ((cubeTürme[ii] == 5.5f) || (cubeTürme[ii] % 9.5f == 6))
                    {
                        planeüberWürfel[ii].GetComponent<Renderer>().material.color = new Color(1, 0, 0);
                    }
                    else if ((cubeTürme[ii] == 6.5f) || (cubeTürme[ii] % 9.5f == 7))
                    {
                        planeüberWürfel[ii].GetComponent<Renderer>().material.color = new Color(1, 0, 0.5f);
                    }
                    else if ((cubeTürme[ii] == 7.5f) || (cubeTürme[ii] % 9.5f == 8))
                    {
                        planeüberWürfel[ii].GetComponent<Renderer>().material.color = new Color(1, 0, 1);
                    }
                    else
                    {
                        planeüberWürfel[ii].GetComponent<Renderer>().material.color = new Color(0.5f, 0, 1);
                    }

                    tödlichePlane[ii].GetComponent<Renderer>().material.color = new Color(1, 0, 0);

                    //Status des jeweiligen Würfel wird von 1 auf 2 gesetzt
                    status[ii] = 2;

                    //Der Index des aktuellen cubeTurms wird aus diesem Grund um 1 erhöht
                    //bzw. falls 1 als Index nicht vorhanden ist wird er direkt auf 0 gesetzt, ohne den Initial Wert zu überspringen
                    if (cubeTürme[ii] == 0)
                    {
                        // The first cube lands at 0.5, then each further cube adds 1.
                        cubeTürme[ii] = 0.5f;
                    }
                    else
                    {
                        cubeTürme[ii] = cubeTürme[ii] + 1;
                    }
                }
            }
            //Bewegen des Würfels falls Status = 2 and break condition
            if (status[ii] == 2 && zufälligerWürfel[ii].transform.position.y > cubeTürme[ii])
            {
                zufälligerWürfel[ii].transform.position = new Vector3(zufälligerWürfel[ii].transform.position.x, zufälligerWürfel[ii].transform.position.y - fallSpeed, zufälligerWürfel[ii].transform.position.z);
            }
            else
            {
                //Erhöhung des Status an den tatsächlichen Wert vom Basis Cube
                status[ii] = 0;
                actualTürme[ii] =  cubeTürme[ii];
            }

            //Bewegen der Plane falls Status = 2 and break condition, ohne Status auf 0 zu setzen
            if (status[ii] == 2 && planeüberWürfel[ii].transform.position.y > cubeTürme[ii] + 0.5)
            {
                planeüberWürfel[ii].transform.position = new Vector3(planeüberWürfel[ii].transform.position.x, planeüberWürfel[ii].transform.position.y - fallSpeed, planeüberWürfel[ii].transform.position.z);
            }

            //Bewegen der toedlichenPlane falls Status = 2 and break condition, ohne Status auf 0 zu setzen
            if (status[ii] == 2 && zufälligerWürfel[ii].transform.position.y > cubeTürme[ii] - 0.5)
            {
                tödlichePlane[ii].transform.position = new Vector3(tödlichePlane[ii].transform.position.x, tödlichePlane[ii].transform.position.y - fallSpeed, tödlichePlane[ii].transform.position.z);
            }
        }

        //Zerstören der Plane und des Wuerfels falls diese unter die kleinste Turmhöhe fallen 
        //oder der Boden an der Stelle explodiert und unter die kleinste Turmhöhe fällt
        foreach (GameObject go in FindObjectsOfType<GameObject>())
        {
            // Anything named Cube or Plane below the lowest tower minus 1 is removed.
            if (go.transform.position.y < kleinsterTurm - 1)
            {
                if (go.name == "Cube" || go.name == "Plane")
                {
                    Destroy(go);
                }
            }
            if (go.transform.position.y < kleinsterTurm - 1 && go.name == "Platte")
            {
                // Floor tiles are hidden and lose their collider instead of being destroyed.
                go.SetActive(false);
                for (var ii = 0; ii < anzahlCubes; ii = ii + 1)
                { 
                    Destroy(go.GetComponent<Collider>());
                }
            }
        }
    }
}
