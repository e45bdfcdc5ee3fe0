using UnityEngine;
using UnityEngine.UI;

public class PlayerHudText : MonoBehaviour
{


    public Camera CamToLookAt;
    public TextMesh Number;
    float fadeVal;
    bool hasScored;
    public Color startColor;

    // Update is called once per frame
    void Update()
    {
        if (CamToLookAt == null)
            CamToLookAt = Camera.main;
        // The text hides itself once it has fully faded, and OnEnable restores the starting
        // colour.
        if (Number.color.a <= 0.0f)
        {
            gameObject.SetActive(false);
        }

        // Faces away from the camera along its line of sight, so the text reads the right way round.
        transform.LookAt(2 * transform.position - CamToLookAt.transform.position);

        // Fades from the starting colour to clear over one second.
        fadeVal += Time.deltaTime;
        Number.color = Color.Lerp(startColor, Color.clear, fadeVal);
    }

    void OnEnable()
    {
        Number.color = startColor;
        fadeVal = 0;
    }
}
