// Stand-in for UnityEngine.SceneManagement.SceneManager (Unity engine API): scenes load through Host as levels do.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Host.LoadLevel(sceneName, false);
		}
	}
}
