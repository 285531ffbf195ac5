/*
 * Shifts this object 0.05 toward negative z each physics step, the same step BottomMove applies.
 */
using UnityEngine;

public class BottomTransportsPlayer : MonoBehaviour
{
    void FixedUpdate()
    {
        gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z - 0.05f);
    }
}
