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

        transform.LookAt(-CamToLookAt.transform.position);

        // Moves a fixed share toward clear each frame, so the fade slows down as it goes.
        Number.color = Color.Lerp(Number.color, Color.clear, 1.0f * Time.deltaTime);
    }

    void OnEnable()
    {
        Number.color = startColor;
    }
}
