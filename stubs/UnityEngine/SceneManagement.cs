// Stand-in for Unity's scene manager: the host registers each scene by name with the method that
// builds its objects; an additive load builds it once allowed, and an unload destroys what it built.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public static class SceneManager
	{
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<AsyncOperation> loading = new List<AsyncOperation>();
		internal static string building;
		/// <summary>
		/// The scene last loaded with LoadScene.
		/// </summary>
		public static string lastLoaded = "";

		public static void Register(string sceneName, Action build)
		{
			scenes[sceneName] = build;
		}

		/// <summary>
		/// Progress reaches 0.9 in the next frame; the scene is built in the first frame after that
		/// in which allowSceneActivation is true.
		/// </summary>
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			AsyncOperation operation = new AsyncOperation();
			operation.scene = sceneName;
			loading.Add(operation);
			return operation;
		}

		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			lastLoaded = sceneName;
			Debug.Log("Loaded scene " + sceneName);
		}

		public static bool UnloadScene(string sceneName)
		{
			foreach(GameObject obj in Engine.All())
				if(obj.scene == sceneName)
					obj.DestroyNow();
			return true;
		}

		internal static void Tick()
		{
			foreach(AsyncOperation operation in loading.ToArray())
			{
				if(operation.progress < 0.9F)
				{
					operation.progress = 0.9F;
				}
				else if(operation.allowSceneActivation)
				{
					building = operation.scene;
					scenes[operation.scene]();
					building = null;
					operation.progress = 1F;
					operation.isDone = true;
					loading.Remove(operation);
				}
			}
		}

		internal static void Reset()
		{
			loading.Clear();
			lastLoaded = "";
		}
	}
}
