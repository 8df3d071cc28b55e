// Stand-in of Unity's scene loading: the switch happens at the end of the frame, through the
// builder the host registered under that name.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.PendingScene = sceneName;
        }
    }
}
