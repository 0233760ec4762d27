// Part of the stand-in for the Unity engine.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    /// <summary>
    /// Loads at the end of the frame.
    /// </summary>
    public static void LoadScene(int index) => Engine.sceneToLoad = index;
}
