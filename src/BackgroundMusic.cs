/*
 * Keeps the attached AudioSource matched to the "Music" setting each fixed step: restarts it
 * whenever ON and silent, stops it whenever OFF.
 */
using UnityEngine;

public class BackgroundMusic : MonoBehaviour
{
    AudioSource audioPlay;


    private void Start()
    {
        audioPlay = GetComponent<AudioSource>();      
    }

    private void FixedUpdate()
    {
        if (PlayerPrefs.GetString("Music") == "ON" && !audioPlay.isPlaying)
        {
            audioPlay.Play();
        }

        if (PlayerPrefs.GetString("Music") == "OFF")
        {
            audioPlay.Stop();
        }
    }

}
