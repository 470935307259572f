// Stand-in for the Unity engine's scene manager: the active scene, which the host loads by name.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public bool isLoaded { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => active = new Scene { name = sceneName, isLoaded = sceneName != null };
    }
}

namespace UnityEngine.Profiling
{
    // Stand-in for the engine's profiler namespace, which a script names but does not call.
    static class Profiler { }
}
