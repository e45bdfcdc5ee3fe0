/*
 * Plays or stops radio audio when the interactive-object radio event fires. Each Activate call
 * flips the on/off state and then plays the configured track or stops it. Every path through
 * RadioPlay or Back hides the button canvas and clears the shared busy flag.
 */
using UnityEngine;

public class RadioToggle : MonoBehaviour
{
    public bool active;
    public Canvas btnGroup;
    public int audioIndex;


    void OnEnable()
    {
        InteractiveObject.toggleRadio += Activate;
    }

    void OnDisable()
    {
        InteractiveObject.toggleRadio -= Activate;
    }

    void Start()
    {
        btnGroup.enabled = false;
        active = false;
    }

    /// <summary>
    /// Shows the radio buttons and sets the shared busy flag until RadioPlay or Back clears it.
    /// </summary>
    public void RadioUI()
    {
        btnGroup.enabled = true;
        InteractiveObject.busy = true;
    }

    public void Activate()
    {

        //Activate turns it on or off
        active = !active;
        RadioPlay(audioIndex);
    }


    /// <summary>
    /// Both branches hide the canvas and free the busy flag, so the menu closes whether the radio
    /// was turned on or off.
    /// </summary>
    public void RadioPlay(int i)
    {

        if (active == true)
        {
            AudioManager.Instance.PlayRadio(i);
            btnGroup.enabled = false;
            InteractiveObject.busy = false;
        }
        else if (active == false)
        {
            AudioManager.Instance.StopRadio();
            btnGroup.enabled = false;
            InteractiveObject.busy = false;
        }
    }

    public void Back()
    {
        btnGroup.enabled = false;
        InteractiveObject.busy = false;
    }

}
