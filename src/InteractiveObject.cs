using UnityEngine;

/// <summary>
/// A room object that answers a click in explore mode by raising the event its kind picks.
/// </summary>
public class InteractiveObject : MonoBehaviour
{
    public enum Kind
    {
        Light,
        Radio,
        Photo,
        Look
    }

    public delegate void Interact();
    public static event Interact toggle;
    public static event Interact toggleRadio;
    public static event Interact togglePhoto;
    public static event Interact toggleLook;

    // Set while one object is open, so a click on another does nothing.
    public static bool busy;

    public Kind kind;

    void OnMouseDown()
    {
        if (!OverworldManager.exploreMode || busy)
        {
            return;
        }

        busy = true;
        Interact interact = kind == Kind.Light ? toggle : kind == Kind.Radio ? toggleRadio : kind == Kind.Photo ? togglePhoto : toggleLook;
        if (interact != null)
        {
            interact();
        }
    }

    public void changeBusyStatus(bool status)
    {
        busy = status;
    }
}
