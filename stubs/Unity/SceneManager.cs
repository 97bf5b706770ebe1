// Stand-in of the Unity engine (UnityEngine.SceneManagement): a scene is a root object of its name carrying the component of that class.
namespace UnityEngine.SceneManagement
{
	/// <summary>How a scene is loaded: the game loads each one beside those already loaded.</summary>
	public enum LoadSceneMode
	{
		Additive = 1,
	}

	/// <summary>Loads and unloads scenes; a load completes at the end of the current frame.</summary>
	public static class SceneManager
	{
		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			EngineHost.QueueSceneLoad(sceneName, null);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			var op = new AsyncOperation();
			EngineHost.QueueSceneLoad(sceneName, op);
			return op;
		}

		/// <summary>Destroys the scene's root object now; false when no such scene is loaded.</summary>
		public static bool UnloadScene(string sceneName)
		{
			return EngineHost.UnloadScene(sceneName);
		}
	}
}
