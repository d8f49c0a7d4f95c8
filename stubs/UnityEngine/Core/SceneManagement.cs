// Stand-in for the Unity engine (UnityEngine.SceneManagement): a scene load, on the next frame, destroys the loaded scene's root objects (not those kept by DontDestroyOnLoad), leaves an empty scene and raises sceneLoaded.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    /// <summary>A loaded scene; the runtime editor's type map names the type.</summary>
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        internal const int s_DontDestroy = -1;
        internal static int s_Active = 1;

        /// <summary>Raised once a scene has loaded, before the load's operation completes.</summary>
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            op.m_Work = () =>
            {
                foreach (var go in EngineLoop.Roots()) if (go.m_Scene != s_DontDestroy) Lifecycle.DestroyNow(go);
                s_Active++;
                sceneLoaded?.Invoke(new Scene { name = sceneName }, LoadSceneMode.Single);
                return true;
            };
            return op;
        }
    }
}
