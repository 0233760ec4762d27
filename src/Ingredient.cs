/*
 * A scrolling collectible that is destroyed when a particle hits it, and that reports the
 * particle's tag and its own tag to the order manager. A static trap flag, set by ActivateTrap,
 * makes every live ingredient blink its sprite until its trapDuration timer ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ingredient : Collectible
{
    [SerializeField] private float trapDuration;
    [SerializeField] private float fadingRate;
    private bool end;
    /// <summary>
    /// The flag is static and so shared by all ingredients; whichever instance's timer finishes
    /// first clears it for every instance.
    /// </summary>
    private static bool trap;
    private static bool u;
    private SpriteRenderer sprite;
    private Coroutine c_disappear;
    private Coroutine c_disappearTimer;
    private OrdersManagement orderManager;


    private void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
    }

    private void Update()
    {
        Move();
        // Runs every frame while the trap is on; each ingredient starts one Disappear coroutine
        // per trap, which ends when the timer clears it.
        if (trap && c_disappear == null)
        {
            c_disappear = StartCoroutine(Disappear());
        }
    }

    private void OnParticleCollision(GameObject other)
    {
        // Destroy takes effect only at the end of the frame, so both tags are still readable for
        // PutCheck.
        Destroy(other.gameObject);
        Destroy(gameObject);
        orderManager.PutCheck(other.tag, gameObject.tag);
    }

    public void SetOrderManager(OrdersManagement o)
    {
        orderManager = o;
    }

    public static void ActivateTrap()
    {
        Debug.LogError("TRAP");
        trap = true;
    }

    IEnumerator Disappear()
    {
        // end is reset on each run so that a later trap starts the blinking again.
        end = false;
        c_disappearTimer = StartCoroutine(DisappearTimer());
        while (!end)
        {
            sprite.enabled = !sprite.enabled;
            yield return new WaitForSeconds(fadingRate);
        }
        c_disappear = null;
    }

    IEnumerator DisappearTimer()
    {
        yield return new WaitForSeconds(trapDuration);
        trap = false;
        end = true;
    }
}
