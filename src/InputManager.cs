/*
 * Polls the keyboard every frame and raises per-player events. Player 0 uses WASD and Space, and
 * player 1 uses the arrow keys and keypad 5. Movement is sent every frame as a vector whose axes
 * are -1, 0 or 1. Actions report true while the key is held and false on the frame it is released.
 * If a delegate has no listener, that kind of event is skipped.
 */
using System;
using UnityEngine;

public class InputManager : MonoBehaviour
{
    public Action<int, Vector2> onMove;
    public Action<int, bool> onAction;

    private int index;
    private bool active = false;

    /// <summary>
    /// One vector serves both players; each axis is fully reassigned before each callback, and
    /// Vector2 is a struct, so listeners receive a copy.
    /// </summary>
    Vector2 movement = new Vector2(0, 0);

    void Start()
    {

    }

    void dispatchMovementEvents()
    {
        if (onMove == null)
        {
            return;
        }

        // first player
        if (Input.GetKey(KeyCode.W))
        {
            // When W and S are both held, W wins; likewise A wins over D.
            movement.y = 1;
        }
        else if (Input.GetKey(KeyCode.S))
        {
            movement.y = -1;
        }
        else
        {
            movement.y = 0;
        }

        if (Input.GetKey(KeyCode.A))
        {
            movement.x = -1;
        }
        else if (Input.GetKey(KeyCode.D))
        {
            movement.x = 1;
        }
        else
        {
            movement.x = 0;
        }
        onMove(0, movement);

        // second player
        if (Input.GetKey(KeyCode.UpArrow))
        {
            movement.y = 1;
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            movement.y = -1;
        }
        else
        {
            movement.y = 0;
        }

        if (Input.GetKey(KeyCode.LeftArrow))
        {
            movement.x = -1;
        }
        else if (Input.GetKey(KeyCode.RightArrow))
        {
            movement.x = 1;
        }
        else
        {
            movement.x = 0;
        }

        onMove(1, movement);
    }

    void dispatchActionEvents()
    {
        if (onAction == null)
        {
            return;
        }

        // Nothing is sent on frames where the key is neither held nor just released.
        if (Input.GetKeyUp(KeyCode.Space))
        {
            onAction(0, false);
        }
        else if (Input.GetKey(KeyCode.Space))
        {
            onAction(0, true);
        }

        if (Input.GetKeyUp(KeyCode.Keypad5))
        {
            onAction(1, false);
        }
        else if (Input.GetKey(KeyCode.Keypad5))
        {
            onAction(1, true);
        }
    }

    void Update()
    {
        dispatchMovementEvents();
        dispatchActionEvents();
    }
}
