/*
 * Moves the object toward negative x at a fixed speed every frame, and destroys it when it
 * collides with an object tagged RightBound.
 */
using UnityEngine;

public class Collectible : MonoBehaviour
{
    [SerializeField] private float speed = 2f;
    
    private Vector3 position;
    
    private void Update()
    {
        Move();
    }

    /// <summary>
    /// This is protected so that subclasses with their own Update, such as Ingredient, can still
    /// scroll.
    /// </summary>
    protected void Move()
    {
        position = transform.position;

        // update position
        position.x -= speed * Time.deltaTime;

        transform.position = position;
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("RightBound"))
        {
            Debug.LogError("I am at RB");
            Destroy(gameObject);
        }
    }
}
