using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds the level's order as pairs of a sauce tag and an ingredient tag, checks each pair off once
/// when that ingredient is sauced with that sauce, and loads the next scene when all are checked.
/// </summary>
public class OrdersManagement : MonoBehaviour
{
    [SerializeField] private List<string> sauces;
    [SerializeField] private List<string> ingredients;
    [SerializeField] private int nextScene;

    private HashSet<int> checkedPairs = new HashSet<int>();

    public void PutCheck(string sauce, string ingredient)
    {
        for (int i = 0; i < sauces.Count; i++)
        {
            if (sauces[i] == sauce && ingredients[i] == ingredient && checkedPairs.Add(i))
            {
                Debug.Log("Order: " + sauce + " on " + ingredient + " checked");
                if (checkedPairs.Count == sauces.Count)
                {
                    SceneManager.LoadScene(nextScene);
                }
                return;
            }
        }
        Debug.Log("Order: " + sauce + " on " + ingredient + " is wrong");
    }
}
