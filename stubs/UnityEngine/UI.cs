// Stand-in for the Unity engine (written for this project, not Unity's code): the UI image and
// button, and scene loading by name.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);

        public override string ToString() => $"Image color={color}";
    }

    public class Button : Component { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Application.LoadLevel(sceneName);
    }
}
