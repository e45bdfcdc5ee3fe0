using UnityEngine;

/// <summary>
/// The camera's orbit; LookToggle aims it at its target.
/// </summary>
public class DragMouseOrbit : MonoBehaviour
{
    public Transform target;
}
