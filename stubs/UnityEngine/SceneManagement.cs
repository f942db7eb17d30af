// Stand-in of the Unity engine: UnityEngine.SceneManagement over the scenes registered with Host.RegisterScene.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	/// <summary>Loading destroys every scene object and runs the scene's builder.</summary>
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Host.LoadScene(sceneName); }

		public static Scene GetActiveScene() { return new Scene { name = Host.SceneName(Host.ActiveScene) }; }
	}
}
