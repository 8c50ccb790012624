using UnityEngine.SceneManagement;

/// <summary>
/// Loads the build's scenes by index; the first one is the menu.
/// </summary>
public static class SceneHelper
{
    public static void LoadLevel(int index)
    {
        SceneManager.LoadScene(index);
    }

    public static void FirstScene()
    {
        SceneManager.LoadScene(0);
    }
}
