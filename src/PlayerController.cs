using UnityEngine;

/// <summary>
/// Moves its player with the InputManager's events for its own index, keeping x on the ground, and
/// hands its action key to its sauce.
/// </summary>
public class PlayerController : MonoBehaviour
{
    [SerializeField] private int index;
    [SerializeField] private float speed = 5f;
    [SerializeField] private InputManager inputManager;
    [SerializeField] private SauceController sauce;
    [SerializeField] private MainGround ground;

    private Vector3 position;

    private void Start()
    {
        inputManager.onMove += Move;
        inputManager.onAction += Action;
    }

    /// <summary>
    /// Reads the vector's values at once, as InputManager reuses it for the other player.
    /// </summary>
    private void Move(int i, Vector2 movement)
    {
        if (i != index)
        {
            return;
        }

        position = transform.position;
        position.x += movement.x * speed * Time.deltaTime;
        position.y += movement.y * speed * Time.deltaTime;
        position.x = System.Math.Clamp(position.x, ground.GetLeftBoundry().x, ground.GetRightBoundaryX());
        transform.position = position;
    }

    private void Action(int i, bool held)
    {
        if (i == index)
        {
            sauce.Spray(held);
        }
    }
}
