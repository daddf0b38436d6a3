// Stand-in for the Unity engine's scene manager: a load takes effect at the end of the frame.
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);
		public static void LoadSceneAsync(string sceneName) => Engine.RequestLoad(sceneName);
		public static Scene GetActiveScene() =>
			new Scene { name = Engine.activeScene, buildIndex = Engine.scenes.FindIndex(s => s.name == Engine.activeScene) };
	}
}
