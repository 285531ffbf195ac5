/*
 * Slides 25 child objects toward negative z by 0.05 each physics step, and gives each one a
 * Rigidbody once it reaches z -5 or less, so physics acts on it from then on.
 */
using UnityEngine;

public class BottomMove : MonoBehaviour
{
    public GameObject[] bottom;
    // Use this for initialization
    void Start()
    {
        // Start needs at least 25 children, in child order.
        bottom = new GameObject[25];
        for (var i = 0; i < 25; i = i + 1)
        {
            bottom[i] = gameObject.transform.GetChild(i).gameObject;
        }
    }

    void FixedUpdate()
    {
        for (var i = 0; i < 25; i = i + 1)
        {
            bottom[i].transform.position = new Vector3(bottom[i].transform.position.x, bottom[i].transform.position.y, bottom[i].transform.position.z - 0.05f);
            // Checking for an existing Rigidbody keeps a second one from being added on every
            // later step.
            if (bottom[i].transform.position.z <= (-5) && !bottom[i].GetComponent<Rigidbody>())
            {
                bottom[i].AddComponent<Rigidbody>();
            }
        }
    }
}
