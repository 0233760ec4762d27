/*
 * Provides menu actions that load scene index 1 or 4 or quit the application. In any scene whose
 * sceneNumber is not 1, it also loads that scene after four seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene1 : MonoBehaviour
{
    [SerializeField] private int sceneNumber;
    Coroutine c_load;

    void Start()
    {
        if (sceneNumber != 1)
        {
            c_load = StartCoroutine(Load());
        }
    }

    public void startLvl1()
    {
        SceneManager.LoadScene(1);
    }

    public void startLvl2()
    {
        SceneManager.LoadScene(4);
    }

    public void Exit()
    {
        Application.Quit();
    }

    IEnumerator Load()
    {
        yield return new WaitForSeconds(4);
        SceneManager.LoadScene(sceneNumber);
    }
}
