// A plain stand-in for the Unity engine's scene manager.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// the scene is swapped at the end of the frame
		public static void LoadScene (string sceneName)
		{
			PlayerLoop.pending = sceneName;
		}
	}
}
