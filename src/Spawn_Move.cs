using UnityEngine;

/// <summary>
/// Spawns lava into a ring of 60 slots and moves each one by its tag; the tag picks the direction
/// and the turn.
/// </summary>
public class Spawn_Move : MonoBehaviour
{
    public int anzahlObject = 4;
    private float einflussZeit1 = 200f; //00 sprich 200 frames sind vergangen, tools: uniTimer.      0 = 0s, 50 = 50s, 400 = 400s
    private float einflussZeit2 = 40f; //abstand pro bewegung wichtig!!! (kleinerer wert, schnellere bewegung)
    private float einflussZeit3 = 1000f; //desto größer die zahl desto weiter außen die lava spawnt 200-1000
    private float einflussZeit4 = 0.05f; // desto größer der wert desto größer der abstand der bewegung,
    /// <summary>
    /// 3000 steps is 60 seconds at the default 50 fixed steps per second; until then no object of
    /// type 3 is spawned.
    /// </summary>
    private float einflussZeit5 = 3000f; // ab wieviel uniTimer zeit sekunden vergangen sind, bslp 200 == 10 sekunden.

    public GameObject[] feuerObjekt;
    public float uniTimer;
    int randomObj1;
    int randomObj2;
    int cloneNr;
    int anzahlAktuellerObjekte;
    int CC;

    GameObject[] fireObject;
    void Start()
    {
        fireObject = new GameObject[60]; //Anzahl der lavaobjekte im spiel
        feuerObjekt = new GameObject[anzahlObject]; //gameobjekte array für die arten des feuerobjekts
        for (int i = 0; i < anzahlObject; i++)
        {
            feuerObjekt[i] = gameObject.transform.GetChild(i).gameObject;
        }
    }

    void FixedUpdate()
    {
        uniTimer++;

        // cloneNr wraps at 50; when both spawns come in one step the second takes slot 50. Each
        // new spawn destroys the object that last used the slot.
        if (cloneNr >= 50) //maximale Anzahl der Clones.
        {
            cloneNr = 0;
        }

        // The side spawn interval drops by one every 200 steps, from 200 down to 50.
        if (uniTimer % 200 == 0 && einflussZeit1 > 50) //limit 50 (0,5 sekunden!) //alle 200 uniTimer x wird die anzahl der zeit verkürzt.
        {
            einflussZeit1--;
        }
        if (uniTimer % 600 == 0 && einflussZeit2 > 5) //limit 5
        {
            einflussZeit2--;
        }
        // The step size grows by 0.0025 every 200 steps, from 0.05 up to about 0.2 per fixed step.
        if (uniTimer % 200 == 0 && einflussZeit4 < 0.2f) //illustriert bewegung des Lavaobjektes. limit 0.2f (kein screenshake :) !!
        {
            einflussZeit4 = einflussZeit4 + 0.0025f;
        }


        //zuerst die seitlichen lava berg spawns, was dann implodiert, anschließend kommt rest der lava in die bildmitte
        if (uniTimer % einflussZeit1 == 0)
        {           
            //CC ist die Abwehr: 1 ist der Lavaball, etwas 'schwächer' ist im spiel eher besiegbar. CC aber irrelevant.
            if (uniTimer <= einflussZeit5)
            {
                CC = 2;
            }
            else if (Random.Range(0, 8) + 1 < 8)
            {
                CC = 2;
            }
            else
            {
                CC = 3;
            }
            
            Destroy(fireObject[cloneNr]); //Zerstört ein Lavaobjekt und kann dadurch ein neues Laden

           //Alle arten der lava um den spawnbereich
            if (uniTimer <= einflussZeit3)
            {
                randomObj1 = Random.Range(0, 4) + 1;
            }
            else
            {
                randomObj1 = Random.Range(0, 8) + 1;
            }
           
            switch (randomObj1)
            {
                case 1: //links
                    fireObject[cloneNr] = Instantiate(feuerObjekt[0], new Vector3(15, 0.1f, 0), feuerObjekt[0].transform.rotation); //ich spawn 0.1f drüber
                    fireObject[cloneNr].tag = "1";
                    break;
                case 2: //rechts
                    fireObject[cloneNr] = Instantiate(feuerObjekt[0], new Vector3(-15, 0.1f, 0), feuerObjekt[0].transform.rotation);
                    fireObject[cloneNr].tag = "2";
                    break;
                case 3: //oben
                    fireObject[cloneNr] = Instantiate(feuerObjekt[0], new Vector3(0, 0.1f, 15), feuerObjekt[0].transform.rotation);
                    fireObject[cloneNr].tag = "3";
                    break;
                case 4: //unten
                    fireObject[cloneNr] = Instantiate(feuerObjekt[0], new Vector3(0, 0.1f, -15), feuerObjekt[0].transform.rotation);
                    fireObject[cloneNr].tag = "4";
                    break;
                case 5: //links oben
                    fireObject[cloneNr] = Instantiate(feuerObjekt[CC], new Vector3(15, 0.1f, 15), feuerObjekt[2].transform.rotation);
                    fireObject[cloneNr].tag = "9";
                    break;
                case 6: //rechts oben
                    fireObject[cloneNr] = Instantiate(feuerObjekt[CC], new Vector3(-15, 0.1f, 15), feuerObjekt[2].transform.rotation);
                    fireObject[cloneNr].tag = "10";
                    break;
                case 7://links unten
                    fireObject[cloneNr] = Instantiate(feuerObjekt[CC], new Vector3(15, 0.1f, -15), feuerObjekt[2].transform.rotation);
                    fireObject[cloneNr].tag = "11";
                    break;
                case 8://rechts unten
                    fireObject[cloneNr] = Instantiate(feuerObjekt[CC], new Vector3(-15, 0.1f, -15), feuerObjekt[2].transform.rotation);
                    fireObject[cloneNr].tag = "12";
                    break;
                default:
                    print("wurde hier etwa gehackt?");
                    break;
            }
            cloneNr++;
            if (anzahlAktuellerObjekte < cloneNr) //alle gleichzeitig im level anwesenden lavaobjekten get 1 hoch.
            {
                anzahlAktuellerObjekte = anzahlAktuellerObjekte + 1;
            }
        }

        //die zweite funktin für den lava spawn in die mitte des bildes (bis die implosion passiert.)
        if (uniTimer % einflussZeit2 == 0)
        {
            // Random.Range(-70, 70) / 10 is integer division, giving whole offsets from -7 to 6.
            randomObj2 = Random.Range(0, 4) + 1; //Random

         //Ursprüngliches Objekt ist 0, wird also nicht benutzt. fire2 ist die bodenplatte (1), also für den Normalfall 1.

            if (uniTimer <= einflussZeit5)
            {
                CC = 1;
            }
            else if (Random.Range(0, 8) + 1 < 8)
            {
                CC = 1;
            }
            else
            {
                CC = 3;
            }

            Destroy(fireObject[cloneNr]); //destroye zum clonen

            switch (randomObj2)
            {
                case 1: //Objekt 1
                    fireObject[cloneNr] = Instantiate(feuerObjekt[CC], new Vector3(15, 1f, (Random.Range(-70, 70) / 10)), feuerObjekt[1].transform.rotation);
                    fireObject[cloneNr].tag = "5";
                    break;
                case 2: //Objekt 2
                    fireObject[cloneNr] = Instantiate(feuerObjekt[CC], new Vector3(-15, 1f, (Random.Range(-70, 70) / 10)), feuerObjekt[1].transform.rotation);
                    fireObject[cloneNr].tag = "6";
                    break;
                case 3: //Objekt 3
                    fireObject[cloneNr] = Instantiate(feuerObjekt[CC], new Vector3((Random.Range(-70, 70) / 10), 1f, 15), feuerObjekt[1].transform.rotation);
                    fireObject[cloneNr].tag = "7";
                    break;
                case 4: //Objekt 4
                    fireObject[cloneNr] = Instantiate(feuerObjekt[CC], new Vector3((Random.Range(-70, 70) / 10), 1f, -15), feuerObjekt[1].transform.rotation);
                    fireObject[cloneNr].tag = "8";
                    break;
                default:
                    print("wurde hier etwa gehackt?");
                    break;
            }
            cloneNr++; //clone nummer plus 1.
            if (anzahlAktuellerObjekte < cloneNr)  //alle gleichzeitig im level anwesenden lavaobjekten get 1 hoch.
            {
                anzahlAktuellerObjekte = anzahlAktuellerObjekte + 1;
            }
        }

        //alle aktuellen Lavaobjekte: 
        for (int i = 0; i < anzahlAktuellerObjekte; i++)
        {
            float lastPositionX = fireObject[i].transform.position.x; //setzt variable auf die x achse
            float lastPositionY = fireObject[i].transform.position.y; //die y achse
            float lastPositionZ = fireObject[i].transform.position.z; //die z achse
            // Quaternion x/y/z are read here, not Euler angles, so the new angles stay small plus
            // the fixed offsets and do not build up.
            float rotationX = fireObject[i].transform.rotation.x; //die x rotation vom jeweiligen fireobjekt.
            float rotationY = fireObject[i].transform.rotation.y; //die y rotation
            float rotationZ = fireObject[i].transform.rotation.z; //die z rotation

            switch (fireObject[i].tag) //bslp falls das fireobjekt die tag 1 hat, wird das if ausgeführt
            {
                case "1": //links
                    fireObject[i].transform.eulerAngles = new Vector3(rotationX, rotationY + 90, rotationZ + 90); //ich hab die rotationen von sich selbst genommen, damits kein konflikt mit der rotation gibt während die dinger sich bewegen.
                    fireObject[i].transform.position = new Vector3(lastPositionX - einflussZeit4, lastPositionY, lastPositionZ); //lastposition ist die aktuelle position x,y,z eines lavaobjektes. d.H. es wird an selber position was verschoben.
                    break;
                case "2": //rechts
                    fireObject[i].transform.eulerAngles = new Vector3(rotationX, rotationY + 90, rotationZ + 90);
                    fireObject[i].transform.position = new Vector3(lastPositionX + einflussZeit4, lastPositionY, lastPositionZ); //wenn das lavaobjekt dieses tag besitzt wird es an der x achse verschoben. (dadurch wird es bewegen.)
                    break;
                case "3": //oben
                    fireObject[i].transform.eulerAngles = new Vector3(rotationX, rotationY, rotationZ + 90);
                    fireObject[i].transform.position = new Vector3(lastPositionX, lastPositionY, lastPositionZ - einflussZeit4); //und auch hier, wird von dem berg die lava auf z achse an position bewegt. 
                    break;
                case "4": //unten
                    fireObject[i].transform.eulerAngles = new Vector3(rotationX, rotationY, rotationZ + 90);
                    fireObject[i].transform.position = new Vector3(lastPositionX, lastPositionY, lastPositionZ + einflussZeit4);
                    break;
                case "5": //im bild 
                    fireObject[i].transform.eulerAngles = new Vector3(rotationX, rotationY, rotationZ);
                    fireObject[i].transform.position = new Vector3(lastPositionX - einflussZeit4, lastPositionY, lastPositionZ); //klar, keine rotation bestimmt. aber um welche achse es sich bewegen soll
                    break;
                case "6": //im bild
                    fireObject[i].transform.eulerAngles = new Vector3(rotationX, rotationY, rotationZ);
                    fireObject[i].transform.position = new Vector3(lastPositionX + einflussZeit4, lastPositionY, lastPositionZ);
                    break;
                case "7": //im bild
                    fireObject[i].transform.eulerAngles = new Vector3(rotationX, rotationY, rotationZ);
                    fireObject[i].transform.position = new Vector3(lastPositionX, lastPositionY, lastPositionZ - einflussZeit4);
                    break;
                case "8": //im bild
                    fireObject[i].transform.eulerAngles = new Vector3(rotationX, rotationY, rotationZ);
                    fireObject[i].transform.position = new Vector3(lastPositionX, lastPositionY, lastPositionZ + einflussZeit4);
                    break;
                case "9":
                    fireObject[i].transform.eulerAngles = new Vector3(rotationX, rotationY + 45, rotationZ + 90);
                    // Diagonal moves split the step evenly, e.g. with a step of 0.05 x and z each
                    // move 0.0354.
                    fireObject[i].transform.position = new Vector3(lastPositionX - (einflussZeit4 / 1.414f), lastPositionY, lastPositionZ - (einflussZeit4 / 1.414f));
                    break;
                case "10":
                    fireObject[i].transform.eulerAngles = new Vector3(rotationX, rotationY - 45, rotationZ + 90);
                    fireObject[i].transform.position = new Vector3(lastPositionX + (einflussZeit4 / 1.414f), lastPositionY, lastPositionZ - (einflussZeit4 / 1.414f));
                    break;
                case "11":
                    fireObject[i].transform.eulerAngles = new Vector3(rotationX, rotationY - 45, rotationZ + 90);
                    fireObject[i].transform.position = new Vector3(lastPositionX - (einflussZeit4 / 1.414f), lastPositionY, lastPositionZ + (einflussZeit4 / 1.414f));
                    break;
                case "12":
                    fireObject[i].transform.eulerAngles = new Vector3(rotationX, rotationY + 45, rotationZ + 90);
                    fireObject[i].transform.position = new Vector3(lastPositionX + (einflussZeit4 / 1.414f), lastPositionY, lastPositionZ + (einflussZeit4 / 1.414f));
                    break;
                default:
                    print("wurde hier etwa gehackt?");
                    break;
            }
        }
    }
}
