/*
 * Declares three static events and a raiser for each. Any script can call a raiser without
 * checking for listeners first.
 */
using UnityEngine;

public class StateManager : MonoBehaviour
{


    public delegate void FadeIn();
    public static event FadeIn fadeIn;

    public delegate void FadeOut();
    public static event FadeOut fadeOut;

    public delegate void EnableInteractiveObjects();
    public static event EnableInteractiveObjects enableIntractiveObjects;


    public static void OnFadeIn()
    {
        // The null check makes the call a no-op when nothing is subscribed, instead of throwing.
        if (fadeIn != null)
        {
            fadeIn();
        }
    }

    public static void OnFadeOut()
    {
        if (fadeOut != null)
        {
            fadeOut();
        }
    }

    public static void OnEnableInteractiveObjects()
    {
        if (enableIntractiveObjects != null)
        {
            enableIntractiveObjects();
        }
    }
}
