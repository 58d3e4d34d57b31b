// Stand-in for the Unity engine's UI image and scene manager: only the members that the game's
// scripts call. Not Unity.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame (Host.Frame).</summary>
        public static void LoadScene(string sceneName) => Host.pendingScene = sceneName;
    }
}
