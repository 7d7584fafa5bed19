// Stand-in for Unity's scene manager.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    // At the end of the frame, every root object that DontDestroyOnLoad didn't keep is destroyed
    // and the scene registered under this name is built.
    public static void LoadScene(string sceneName) => Host.loading = sceneName;
}
