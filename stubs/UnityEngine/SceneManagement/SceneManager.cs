// Stand-in for UnityEngine.SceneManagement.SceneManager: the scene of a build index is built at
// the end of the frame by what the host registered for it.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Host.pendingScene = sceneBuildIndex;
        }
    }
}
