// A plain stand-in for Unity's engine (not Unity): scenes load at the start of the next frame, and
// the host builds their objects in sceneLoaded.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name { get; internal set; }
}

public enum LoadSceneMode
{
    Single
}

public static class SceneManager
{
    internal static string activeScene;

    public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

    public static void LoadScene(string sceneName)
    {
        Engine.loading = sceneName;
    }

    public static AsyncOperation LoadSceneAsync(string sceneName)
    {
        LoadScene(sceneName);
        return Engine.loadingOperation = new AsyncOperation();
    }

    public static Scene GetActiveScene()
    {
        return new Scene { name = activeScene };
    }

    internal static void Loaded(string sceneName)
    {
        sceneLoaded?.Invoke(new Scene { name = sceneName }, LoadSceneMode.Single);
    }
}
