using UnityEngine;

/// <summary>
/// Each of the 100 tiles cycles through status 0 idle, 1 glowing, 2 falling, 3 below the floor and
/// then rising back, and returns to 0 at y &gt;= 0.
/// </summary>
public class PlatteFalling : MonoBehaviour
{
    int randomIndex;
    GameObject[] zufälligeBodenplatte;
    float uniTimer;
    int[] status;
    float[] timer;
    const int anzahlPlatten = 100;
    float einflussZeit1 = 20f; //Wert gibt an, wie schnell das aufleuchten passiert. (Intervall)
    float einflussZeit2 = 200; //Wert gibt an, wie schnell der Boden nach unten saust. (In welcher Geschwindigkeit (größeren Wert = länger))
    float einflussZeit3;
    void Start()
    {
        status = new int[anzahlPlatten];
        timer = new float[anzahlPlatten];
        zufälligeBodenplatte = new GameObject[anzahlPlatten];

        // Builds a random order of the first 100 children; on a duplicate, i-- makes the slot be
        // drawn again, so there must be at least 100 children or this never ends.
        for (int i = 0; i < anzahlPlatten; i++)
        {
            randomIndex = Random.Range(0, anzahlPlatten);
            zufälligeBodenplatte[i] = gameObject.transform.GetChild(randomIndex).gameObject;

            for (int j = 0; j < i; j++)
            {
                if (zufälligeBodenplatte[j] == zufälligeBodenplatte[i]) //sicher ist sicher...
                {
                    i--;
                }
            }
        }
    }

    void FixedUpdate()
    {
        randomIndex = Random.Range(0, anzahlPlatten); //trotzdem pro FixedUpdate eine neue ZufallsPlatte auswählen...
        uniTimer++;

        if (uniTimer % 37 == 0 && einflussZeit1 > 1) //alle 37 Fixedupdates wird das "Interval" kleiner. (Jedoch auf minimum von 1)
        {
            einflussZeit1--;
        }
        if (uniTimer % 30 == 0 && einflussZeit2 > 50) //alle 30 Fixedupdates wird die "Einflusszeit" kleiner. (minimum 50)
        {
            einflussZeit2--;
        }
        if (uniTimer % 38 == 0 && einflussZeit3 < 200) //alle 38 Fixedupdates wird die "Einflusszeit" größer. (maximum 200)
        {
            einflussZeit3++; // zeit bis die platte wieder hochkommt wird immer mehr
        }

        // With einflussZeit1 at 20, a tile starts glowing at most every 20 steps, and only if the
        // drawn tile is idle; the interval shrinks toward 1.
        if (uniTimer % einflussZeit1 == 0 && uniTimer != 0 && status[randomIndex] == 0) //Pro Interval wird eine Boden nummer zufällig bestimmt.(aber nur wenn die ausgesuchte Bodenplatte auch davor noch nie oder komplett wieder gesetzt wurde)
        {
            status[randomIndex] = 1;
        }

        for (int o = 0; o < anzahlPlatten; o++) //Läuft alle x Platten ab.
        {
            if (status[o] == 1)
            {
                // Green and blue fade by 0.5/einflussZeit2 per step, so the glow lasts
                // einflussZeit2 steps, starting at 200 steps for half the fade to red.
                timer[o] = timer[o] + (0.5f / einflussZeit2); //Berechnung der Einflusszeit.
                zufälligeBodenplatte[o].GetComponent<Renderer>().material.color = new Color(1, (1 - timer[o]), (1 - timer[o]));
            }
            if (timer[o] >= 0.5f && status[o] == 1) // wenn 0,5 im timer hintendran steht, fängt die Plattenbewegung an.
            {
                status[o] = 2;
                zufälligeBodenplatte[o].GetComponent<Renderer>().material.color = new Color(1, 1, 1);
                timer[o] = 0;
            }

            if (zufälligeBodenplatte[o].transform.position.y >= -50 && status[o] == 2)
            {
                zufälligeBodenplatte[o].transform.position = new Vector3(zufälligeBodenplatte[o].transform.position.x, zufälligeBodenplatte[o].transform.position.y - 1, zufälligeBodenplatte[o].transform.position.z);
            }
            // Once below -50 the timer grows by 1 each step, and rising starts when it reaches
            // einflussZeit3, which grows by one every 38 steps up to 200.
            if (zufälligeBodenplatte[o].transform.position.y < -50)
            {
                status[o] = 3;
                timer[o] = timer[o] + 1;
                //Platte taucht iwann wieder ( baut sich iwann langsam wieder auf)
            }
            if (status[o] == 3 && uniTimer % 38 == 0 && einflussZeit3 < 200) //neuen wert pro x zeit nur bis auf 200
            {
                timer[o]++;
            }
            if (zufälligeBodenplatte[o].transform.position.y < 0 && status[o] == 3 && timer[o] >= einflussZeit3)
            {
                zufälligeBodenplatte[o].transform.position = new Vector3(zufälligeBodenplatte[o].transform.position.x, zufälligeBodenplatte[o].transform.position.y + 1, zufälligeBodenplatte[o].transform.position.z);
            }
            if (zufälligeBodenplatte[o].transform.position.y >= 0 && status[o] == 3)
            {
                timer[o] = 0;
                status[o] = 0;
            }
        }
    }
}
