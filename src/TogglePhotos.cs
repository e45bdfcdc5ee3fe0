/*
 * Shows a photo and its back button while the photo view is active. PhotoUI and Back set or clear
 * the local active flag and the shared busy flag. Update copies active onto the image and button
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TogglePhotos : MonoBehaviour
{
    public bool active;
    public Image activImage;
    public Sprite[] imageTexture;
    public int i;
    public GameObject btn;

    void OnEnable()
    {
        InteractiveObject.togglePhoto += PhotoUI;
    }

    void OnDisable()
    {
        InteractiveObject.togglePhoto -= PhotoUI;
    }

    void Start()
    {
        btn.SetActive(false);
        active = false;
        // The sprite at index i is set once here, so i must be a valid index into imageTexture at
        // startup.
        activImage.sprite = imageTexture[i];
    }

    void Update()
    {
        PhotoToggle();
    }

    public void PhotoUI()
    {
        active = true;
        InteractiveObject.busy = true;
    }

    public void Back()
    {
        active = false;
        InteractiveObject.busy = false;
    }

    public void PhotoToggle()
    {
        if (active == true)
        {
            activImage.enabled = true;
            btn.SetActive(true);

        }
        else if (active == false)
        {
            activImage.enabled = false;
            btn.SetActive(false);
        }
    }
}
