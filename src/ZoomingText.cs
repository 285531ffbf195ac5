/*
 * While isActive is set, the uniform scale moves by switching on each physics step, bouncing
 * between the starting x scale and multiplicateSize times it.
 */
using UnityEngine;

public class ZoomingText : MonoBehaviour
{
    float current;
    float initialScale;
    public float switching = 0.01f;
    public float multiplicateSize = 10;
    public bool isActive;

    void Start()
    {
        initialScale = gameObject.transform.localScale.x;
        current = initialScale;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (isActive)
        {
            current += switching;
            // With a starting scale of 1, a size of 10 and a step of 0.01, the scale climbs to 10
            // and falls back to 1, about 900 steps each way.
            if (current >= initialScale * multiplicateSize)
            {
                switching *= -1;
            }
            else if (current <= initialScale)
            {
                switching *= -1;
            }
            transform.localScale = new Vector3(current, current, current);
        }
        else
        {
            current = initialScale;
        }
    }
}
