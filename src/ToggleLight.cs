/*
 * Switches a light on or off whenever the interactive-object toggle event fires.
 */
using UnityEngine;

public class ToggleLight : MonoBehaviour
{
    public Light bulb;

    void OnEnable()
    {
        InteractiveObject.toggle += LightToggle;
    }

    void OnDisable()
    {
        InteractiveObject.toggle -= LightToggle;
    }

    void Start()
    {

    }

    void LightToggle()
    {
        bulb.enabled = !bulb.enabled;
        // Sends changeBusyStatus(false) to this object and its children after every toggle.
        BroadcastMessage("changeBusyStatus", false);
    }


}
