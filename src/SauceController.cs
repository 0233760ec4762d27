using UnityEngine;

/// <summary>
/// Sprays its sauce while the player's action key is held: a particle system tagged with the
/// sauce's name that follows the player; release removes it.
/// </summary>
public class SauceController : MonoBehaviour
{
    [SerializeField] private ParticleSystem sprayPrefab;

    private ParticleSystem spray;

    /// <summary>
    /// An ingredient that the spray hits destroys it, so the next held frame makes a fresh one.
    /// </summary>
    public void Spray(bool held)
    {
        if (!held)
        {
            if (spray != null)
            {
                Destroy(spray.gameObject);
            }
            return;
        }

        if (spray == null)
        {
            spray = Instantiate(sprayPrefab, transform.position, Quaternion.identity);
            spray.Play();
        }
        spray.transform.position = transform.position;
    }
}
