using UnityEngine;

/// <summary>
/// Drifts left like any collectible; when the burger or the hotdog touches it, every ingredient
/// blinks for a while.
/// </summary>
public class Powerup : Collectible
{
    private Burger burger;
    private Hotdog hotdog;

    public void SetValues(Burger b, Hotdog h)
    {
        burger = b;
        hotdog = h;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject == burger.gameObject || other.gameObject == hotdog.gameObject)
        {
            Ingredient.ActivateTrap();
            Destroy(gameObject);
        }
    }
}
