using UnityEngine;

public class MoveAndFall : MonoBehaviour
{
    private GameObject[] wallObjekt;
    private GameObject[] cloneObjekt;
    private int cloneNr;
    private int anzahlAktuelleCloneNr;
    private float einflussZeit1 = 1f;
    private float einflussZeit2 = 1000f;
    private float einflussZeit3 = 2000f;
    private float uniTimer;
    private int objectRandom;
    private int ausschlussRandom;
    private int phase = 1;
    private float x;
    // Start ist im Grunde ein Konstruktor und wird ganz am Anfang ausgeführt.
    void Start()
    {
        // Es wird einmal am Anfang an geeigneter Stelle deklariert.
        // So haben viele Zugriff (hier natürlich alle innerhalb dieser .cs).
        // Üblicherweise am Anfang, nach der Klasse
		wallObjekt = new GameObject[4];
        cloneObjekt = new GameObject[520];
        // for Schleife -initialisiert den Int i (das liegt für gewöhnlich immer
        // bei 0) - Schleife besteht so lange, wie die Bedürfung, die im zweiten
        // Schritt steht, erfüllt ist - Der dritte Schritt ist immer einmal pro
        // Schleifendurchgang (hier einfach +1 dazu rechnen)

        // GameObjects mit einer Zahl werden hier mit of Hierarchie der
        // angehangenen Objekten verbunden.
        for (int i = 0; i < 4; i++)
        {
            wallObjekt[i] = gameObject.transform.GetChild(i).gameObject;
        }
    }
    // FixedUpdate wird so oft ausgeführt, wie der Physic Timestep angibt.
    // Dieser steht auf 0.02 Sekunden, also 50 mal pro Sekunden.
    // Dieser Wert kann - muss aber nicht - verändert werden - Wichtig, dass u.a.
    // alle %'s (Modulo) auf diesen Wert angepasst sind (also in Sek., nicht mehr
    // in FPS - Dieser Wert kann in den Projekteinstellungen angepasst werden
    void FixedUpdate()
    {
        // if ist ein Mittel zum Abfragen einer Bedürfung.
        if (cloneNr >= 500)
        {
            // Die Bedingung ist erfüllt, wenn eine 1 in der Klammer steht.
            cloneNr = 0;
        }
        uniTimer++;
        // % Ist Modulo und erkennt hier alle x Sekunden einen Ausgangswert
        if (uniTimer % 200 == 0 && uniTimer % 2000 != 0)
        {
            // Hierbei ist der Rest bei der Teilung genau 0
            // Und Schwirigkeit immernoch kleiner als 12 ist
            if (einflussZeit1 < 12)
            {
                einflussZeit1++;
            }
        }
        // || ist eine Oder-Bedingung
        // && ist eine Und-Bedingung
        if (uniTimer % 2000 == 0 && einflussZeit1 < 18)
        {
            einflussZeit1++;
        }
        // Phase changes reset density: phase 2 at tick 1000 (20 s) sets it to 3, phase 3 at tick
        // 2000 (40 s) sets it to 5.
        if (uniTimer == einflussZeit2 && phase == 1)
        {
            phase = 2;
            einflussZeit1 = 3;
        }
        if (uniTimer == einflussZeit3)
        {
            phase = 3;
            einflussZeit1 = 5;
        }
        // Random nimmt immer einen Minimalwert bis ohne eingegebenen Max-Wert
        // Bsp.: [1; 10) und nimmt daraus einen ganzzahligen Wert an
        if (uniTimer % 20 == 0)
        {
            objectRandom = Random.Range(0, 2);
            // switch ist ein Mittel zum Überprüfen von mehreren Einnahmemöglichkeiten
            switch (objectRandom)
            {
                case 0:
                    for (int i = 0; i < 20; i++)
                    {
                        ausschlussRandom = Random.Range(0, 20);
                        // A cell is left free when the roll is below einflussZeit1, so on average
                        // einflussZeit1 of the 20 cells stay open; at 18 only 2 walls are built.
                        if (ausschlussRandom >= einflussZeit1)
                        {
                            // The ring wraps to slot 0 only at the start of the next FixedUpdate,
                            // so one row can push cloneNr past 500; the array has 520 slots to
                            // hold that overflow.
                            Destroy(cloneObjekt[cloneNr]);
                            // "Instantiate" ist ein Kommando für Klone.
                            cloneObjekt[cloneNr] = Instantiate(wallObjekt[0], new Vector3(i - 9.5f, -50, 15), wallObjekt[0].transform.rotation);
                            cloneNr++;
                            // anzahlAktuelleCloneNr counts the slots filled so far, overflow
                            // included, so the movement loop never reads an empty slot.
                            if (anzahlAktuelleCloneNr < cloneNr)
                            {
                                anzahlAktuelleCloneNr++;
                            }
                        }
                    }
                    break;
                case 1:
                    Destroy(cloneObjekt[cloneNr]);
                    if (phase == 1)
                    {
                        // Range(1, 3) gives 1 or 2, so x is -2.5 or 2.5.
                        x = Random.Range(1, 3) * 5 - 7.5f;
                        cloneObjekt[cloneNr] = Instantiate(wallObjekt[1], new Vector3(x, -50, 15), wallObjekt[1].transform.rotation);
                        cloneNr++;
                        if (anzahlAktuelleCloneNr < cloneNr)
                        {
                            anzahlAktuelleCloneNr++;
                        }
                    }
                    else if (phase == 2)
                    {
                        // Range(1, 6) gives 1..5, so x runs from -5 to 5 in steps of 2.5.
                        x = Random.Range(1, 6) * 2.5f - 7.5f;
                        cloneObjekt[cloneNr] = Instantiate(wallObjekt[2], new Vector3(x, -50, 15), wallObjekt[2].transform.rotation);
                        cloneNr++;
                        if (anzahlAktuelleCloneNr < cloneNr)
                        {
                            anzahlAktuelleCloneNr++;
                        }
                    }
                    else
                    {
                        // Range(0, 7) gives 0..6, so x runs from -7.5 to 7.5 in steps of 2.5.
                        x = Random.Range(0, 7) * 2.5f - 7.5f;
                        cloneObjekt[cloneNr] = Instantiate(wallObjekt[3], new Vector3(x, -50, 15), wallObjekt[3].transform.rotation);
                        cloneNr++;
                        if (anzahlAktuelleCloneNr < cloneNr)
                        {
                            anzahlAktuelleCloneNr++;
                        }
                    }
                    break;
                default:
                    print("wurde hier etwa gehackt?");
                    break;
            }
        }
        // Hier werden nun alle Wände bewegt
        for (int i = 0; i < anzahlAktuelleCloneNr; i++)
        {
            // Das Und (&&) - Das Hochschieben
            if (cloneObjekt[i].transform.position.y < 0 && cloneObjekt[i].transform.position.z >= -3)
            {
                // Im Gegensatz zu = vergleichen mit != wird hier neu geleget
                cloneObjekt[i].transform.position = new Vector3(cloneObjekt[i].transform.position.x, cloneObjekt[i].transform.position.y + 0.5f, cloneObjekt[i].transform.position.z);
            }
            else
            {
                cloneObjekt[i].transform.position = new Vector3(cloneObjekt[i].transform.position.x, cloneObjekt[i].transform.position.y, cloneObjekt[i].transform.position.z - 0.05f);
            }
            // Each wall gets a Rigidbody only once, when it has passed z = -5, so from then on it
            // falls under gravity while it still slides forward.
            if (cloneObjekt[i].transform.position.z <= -5 && cloneObjekt[i].GetComponent<Rigidbody>() == false)
            {
                // Anscheinend triggert der Aufruf der Function
                // AddComponent Schwerkraft bei unserer Variable
                // cloneObjekt[i]
                cloneObjekt[i].AddComponent<Rigidbody>();
            }
        }
    }
}
