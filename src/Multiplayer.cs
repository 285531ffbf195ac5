/*
 * Disables its own GameObject at start when the "Multiplayer" setting is exactly OFF.
 */
using UnityEngine;

public class Multiplayer : MonoBehaviour
{
    void Start()
    {
        if(PlayerPrefs.GetString("Multiplayer") == "OFF")
        {
            this.gameObject.SetActive(false);
        }
    }

}
