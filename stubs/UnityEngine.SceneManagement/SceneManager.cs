// Stand-in for the Unity engine's SceneManager: scene loads and unloads run at the end of the frame, building the
// scene with the builder the host registered (FrameLoop.RegisterScene). Not Unity's source; written from the game's calls.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => FrameLoop.QueueScene(sceneName, mode, false);
        public static void UnloadSceneAsync(string sceneName) => FrameLoop.QueueScene(sceneName, LoadSceneMode.Additive, true);
    }
}
