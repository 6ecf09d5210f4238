// Stand-in for Unity (UnityEngine.SceneManagement): SceneManager and AsyncOperation; scenes are built by
// the builders registered with Engine.RegisterScene.
namespace UnityEngine
{
    // progress rises by 0.1 a frame to 0.9; in the next frame the scene is switched, isDone becomes true, progress 1.
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        internal string sceneName;
        internal int ticks;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Engine.LoadSceneAsync(sceneName);
        }
    }
}
