/*
 * Connects on-screen left and right buttons to the turn methods of the PlayerControls component on
 * the object tagged "Player".
 */
using UnityEngine;
using Valvavan.SnakeGame3d;

public class MobileSteeringControls : MonoBehaviour
{

    public PlayerControls player;

    void Awake()
    {
        player = GameObject.FindWithTag("Player").GetComponent<PlayerControls>();
    }

    public void TurnLeft()
    {
        player.PlayerTurnLeft();
    }

    public void TurnRight()
    {
        player.PlayerTurnRight();

    }
}
