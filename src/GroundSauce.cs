/*
 * Scrolls toward negative x every frame at a fixed speed, and destroys itself on entering a
 * RightBound-tagged trigger or any object that carries a PlayerController.
 */
using UnityEngine;

public class GroundSauce : MonoBehaviour
{
    [SerializeField] private PlayerController player;
    private int groundSpeed = 2;

    private Vector3 position;

    private void OnTriggerEnter2D(Collider2D other)
    {
        // This overwrites the serialized player reference with whatever the collider carries,
        // including null.
        player = other.gameObject.GetComponent<PlayerController>();
        if (other.gameObject.CompareTag("RightBound"))
        {
            Destroy(gameObject);
        }

        if (player != null)
        {
            Debug.Log("player got hit !");
            Destroy(gameObject);
        }
    }

    private void Update()
    {
        Move();
    }

    private void Move()
    {
        // get pos
        position = transform.position;

        // update
        position.x -= groundSpeed * Time.deltaTime;

        // update pos
        transform.position = position;
    }
}
