using UnityEngine;

/// <summary>
/// Set by the Play button: the room then fades out each frame, and OverworldManager loads the game
/// once the fade is opaque.
/// </summary>
public class GameToggle : MonoBehaviour
{
    public static bool active;

    void Start()
    {
        // Cleared when a room starts, so the room can be entered again.
        active = false;
    }

    void Update()
    {
        if (active)
        {
            StateManager.OnFadeOut();
        }
    }
}
