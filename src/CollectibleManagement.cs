/*
 * Spawns ingredients, and also power-ups when lvl is 2, at the upper bound's x position. Each
 * spawn goes into one of numSections evenly spaced rows, counted down from the upper bound. Start
 * computes the row height before it launches the coroutines, because both coroutines depend on it
 * through GetRandPos. Ingredients come from a shuffled queue that refills when empty, so each food
 * prefab appears once per cycle, while power-ups are drawn independently. Each spawned ingredient
 * receives the order manager, and each power-up receives both players.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CollectibleManagement : MonoBehaviour
{
    [SerializeField] private GameObject upperBound;
    [SerializeField] private GameObject lowerBound;
    [SerializeField] private OrdersManagement orderManager;
    [SerializeField] private int numSections;
    [SerializeField] private int lvl;
    [SerializeField] private float rate;
    [SerializeField] private float ratePower;
    private float groundSpeed = 2f;
    [SerializeField] private Burger burger;
    [SerializeField] private Hotdog hotdog;
    float range;

    float x;
    
    private Vector3 left;

    [SerializeField] private List<GameObject> food;
    [SerializeField] private List<GameObject> powers;
    private GameObject newIngre;
    private Coroutine c_generateFood;
    private ParticleSystem ketchup;
    private Coroutine c_generatePower;

    private Queue<GameObject> foodQueue;
    private System.Random randomGenerator;
    private List<GameObject> shuffledFood;
    
    private Queue<GameObject> powerQueue;
    private System.Random randomGenerator2;
    private List<GameObject> shuffledPower;
    
    private void Start()
    {
        // This is the row height: bounds at y 4 and -2 with 6 sections give 1. numSections must be
        // positive.
        range = (upperBound.transform.position.y - lowerBound.transform.position.y)/numSections;
        c_generateFood = StartCoroutine(generateFood());
        if (lvl == 2)
        {
            c_generatePower = StartCoroutine(generatePower());
        }
        
    }

    IEnumerator generatePower()
    {
        bool end = false;
        while (!end){
            // Waits before spawning, so the first power-up appears ratePower seconds after Start.
            yield return new WaitForSeconds(ratePower);
            Debug.Log("Generating power");
            Vector3 pos = GetRandPos();
            GameObject randPower = GetRandPower();
            Powerup p = Instantiate(randPower, pos, Quaternion.identity).GetComponent<Powerup>();
            p.SetValues(burger, hotdog);
            
        }
    }
    
    
    IEnumerator generateFood()
    {
        bool end = false;
        while (!end)
        {
            // Spawns before waiting, so the first ingredient is created within Start itself.
            Debug.Log("Generating food");
            Vector3 pos = GetRandPos(); 
            GameObject randFood = GetRandIng();

            newIngre = Instantiate(randFood, pos, Quaternion.identity);
            newIngre.GetComponent<Ingredient>().SetOrderManager(orderManager);

            yield return new WaitForSeconds(rate);

        }
    }

    Vector3 GetRandPos()
    {
        Vector3 pos = new Vector3(0, 0, 0);
        int randomSection = UnityEngine.Random.Range(0, numSections);
        // Row 0 sits on the upper bound and the last row sits one row height above the lower
        // bound; a top of 4, height 1 and section 2 give y 2.
        pos.y = upperBound.transform.position.y - (randomSection * range);
        pos.x = upperBound.transform.position.x;
        return pos;
    }

    GameObject GetRandIng()
    {
        if (foodQueue == null || foodQueue.Count == 0)
        {
            // The seed is whole seconds of play time, so refills within the same second repeat one
            // order.
            randomGenerator = new System.Random((int) Time.time);
            shuffledFood = new List<GameObject>(food);
            shuffle(randomGenerator, shuffledFood);
            foodQueue = new Queue<GameObject>(shuffledFood);
        }
        
        return foodQueue.Dequeue();
    }
    
    GameObject GetRandPower()
    {
        return powers[UnityEngine.Random.Range(0, powers.Count)];
    }
    
    /// <summary>
    /// Swaps each element i with a random index in 0..i, which gives a uniform permutation in
    /// place; a null generator leaves the list as it is.
    /// </summary>
    void shuffle(System.Random i_random, System.Collections.IList i_list)
    {
        if (i_random == null)
        {
            return;
        }

        int n = i_list.Count;

        for (int i = 0; i < n; i++)
        {
            int indexToSwapWith = i_random.Next(0, i + 1);
            var item = i_list[indexToSwapWith];
            i_list[indexToSwapWith] = i_list[i];
            i_list[i] = item;
        }
    }
    
}
