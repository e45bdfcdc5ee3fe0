// Stand-in for Unity's scene management (UnityEngine.SceneManagement, UnityEngine.Events): scenes
// by build index, as Host registers them.
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => new Scene { buildIndex = Host.scene };

        // The scene loads at the end of the frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < Host.Scenes.Count)
            {
                Host.pending = sceneBuildIndex;
            }
            else
            {
                Debug.Log("Scene with build index " + sceneBuildIndex + " couldn't be loaded: it is not in the build");
            }
        }

        internal static void Loaded(int sceneBuildIndex)
        {
            sceneLoaded?.Invoke(new Scene { buildIndex = sceneBuildIndex }, LoadSceneMode.Single);
        }
    }
}
