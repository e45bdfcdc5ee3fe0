/*
 * Opens and closes a look-mode button canvas in response to the interactive-object look event.
 * LookUI and Back set or clear the shared busy flag along with the local active flag, and Update
 * copies active onto the canvas every frame. Start hides the canvas, points the parent orbit
 * script at the "target" object and leaves that orbit script disabled.
 */
using UnityEngine;

public class LookToggle : MonoBehaviour
{
    public bool active;
    public Canvas btnGroup;
    float lerpTime = 1f, lerpScaleTime;
    float percentage;
    GameObject cam;
    Transform target;
    DragMouseOrbit orbit;

    void OnEnable()
    {
        InteractiveObject.toggleLook += LookUI;
    }
    void OnDisable()
    {
        InteractiveObject.toggleLook -= LookUI;
    }

    void Start()
    {
        btnGroup.enabled = false;
        active = false;
        target = GameObject.Find("target").transform;
        cam = GameObject.FindGameObjectWithTag("MainCamera");
        // The orbit script is looked up on the main camera or its parents, so the camera must
        // carry the "MainCamera" tag and have that script above it.
        orbit = cam.GetComponentInParent<DragMouseOrbit>();
        orbit.target = target;
        orbit.enabled = false;
    }

    public void Update()
    {
        Active();
    }

    public void LookUI()
    {
        active = true;
        InteractiveObject.busy = true;
    }

    public void Back()
    {
        active = false;
        InteractiveObject.busy = false;
    }

    public void Active()
    {
        // The canvas is driven only from active, so LookUI and Back just flip the flag and the
        // next frame shows the result.
        if (active == true)
        {
            btnGroup.enabled = true;

        }
        else if (active == false)
        {
            btnGroup.enabled = false;
        }
    }
}
