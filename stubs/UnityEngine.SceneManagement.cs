// Stand-in for Unity's SceneManager: loading a scene replaces the current scene's objects and
// entities with the content that EngineHost registered under that name; an unknown name throws.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            EngineHost.LoadScene(sceneName);
        }
    }
}
