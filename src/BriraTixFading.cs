using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Fades this Image's alpha toward alphaEnd over duration seconds. When alphaEnd is reached, it
/// loads nameOfSceneToGo, unless that name is empty.
/// </summary>
public class BriraTixFading : MonoBehaviour
{
    private float alpha, switchingNumber = 1f;


    public float alphaStart;
    public float alphaEnd = 1f;

    public float duration = 1f;

    public string nameOfSceneToGo;

    private Color color;

    private Image image;

    void Start()
    {
        color = gameObject.GetComponent<Image>().color;
        alpha = alphaStart;
        gameObject.GetComponent<Image>().color = new Color(color.r, color.g, color.b, alpha);
        image = gameObject.GetComponent<Image>();

        if (alphaStart < alphaEnd)
        {
            switchingNumber = 1;
        }
        else
        { switchingNumber = -1; }

    }

    // Update is called once per frame
    void Update()
    {
        alpha += (Time.deltaTime / duration) * switchingNumber;

        // Multiplying both sides by the sign lets one comparison serve both directions, since it
        // checks -alpha against -alphaEnd when fading down.
        if ( (alpha * switchingNumber) >= alphaEnd * switchingNumber)
        {
            alpha = alphaEnd;
            if (nameOfSceneToGo != "")
            {
                SceneManager.LoadScene(nameOfSceneToGo);
            }
        }

        Debug.Log("Findet statt");

        image.color = new Color(color.r, color.g, color.b, alpha);


    }
}
