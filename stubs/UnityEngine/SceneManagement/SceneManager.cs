// Stand-in for UnityEngine.SceneManagement.SceneManager: loads scenes through Engine.sceneLoader at the start of the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		sealed class Request
		{
			internal string name;
			internal bool additive;
			internal AsyncOperation operation;
		}

		const string firstSceneName = "Untitled";
		static readonly List<Scene> loaded = new List<Scene>();
		static readonly List<Request> pending = new List<Request>();
		static int nextHandle = 1;
		static int activeHandle;
		static int loadingHandle;

		static SceneManager()
		{
			Reset();
		}

		internal static int newObjectsHandle
		{
			get { return loadingHandle != 0 ? loadingHandle : activeHandle; }
		}

		internal static bool IsLoaded(int handle)
		{
			return loaded.Exists(s => s.handle == handle);
		}

		public static int sceneCount
		{
			get { return loaded.Count; }
		}

		public static Scene GetSceneByName(string name)
		{
			return loaded.Find(s => s.sceneName == name);
		}

		public static Scene GetSceneAt(int index)
		{
			return loaded[index];
		}

		public static void LoadScene(string sceneName)
		{
			LoadScene(sceneName, LoadSceneMode.Single);
		}

		/// <summary>
		/// Any name is queued here and handed to Engine.sceneLoader; Unity logs an error and loads
		/// nothing for a scene missing from the build settings.
		/// </summary>
		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			pending.Add(new Request { name = sceneName, additive = mode == LoadSceneMode.Additive });
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			AsyncOperation operation = new AsyncOperation();
			pending.Add(new Request { name = sceneName, additive = mode == LoadSceneMode.Additive, operation = operation });
			return operation;
		}

		/// <summary>
		/// Here the last loaded scene can be unloaded too, leaving no active scene, while Unity
		/// refuses to unload it.
		/// </summary>
		public static bool UnloadScene(string sceneName)
		{
			Scene scene = GetSceneByName(sceneName);
			if (!scene.IsValid())
				return false;
			foreach (GameObject go in scene.GetRootGameObjects())
				Lifecycle.DestroyNow(go);
			loaded.Remove(scene);
			if (activeHandle == scene.handle)
				activeHandle = loaded.Count > 0 ? loaded[0].handle : 0;
			return true;
		}

		internal static void ProcessPending()
		{
			while (pending.Count > 0)
			{
				Request request = pending[0];
				if (request.operation != null && !request.operation.allowSceneActivation)
				{
					request.operation.progress = 0.9f;
					return;
				}
				pending.RemoveAt(0);
				Load(request.name, request.additive);
				if (request.operation != null)
					request.operation.Complete();
			}
		}

		static void Load(string sceneName, bool additive)
		{
			if (!additive)
			{
				foreach (Scene old in loaded.ToArray())
				{
					foreach (GameObject go in old.GetRootGameObjects())
						Lifecycle.DestroyNow(go);
				}
				loaded.Clear();
				Time.timeSinceLevelLoad = 0f;
			}
			Scene scene = new Scene { handle = nextHandle++, sceneName = sceneName };
			loaded.Add(scene);
			if (!additive || activeHandle == 0)
				activeHandle = scene.handle;
			loadingHandle = scene.handle;
			Lifecycle.deferAwake = true;
			try
			{
				if (Engine.sceneLoader != null)
					Engine.sceneLoader(sceneName, additive);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			finally
			{
				Lifecycle.deferAwake = false;
				loadingHandle = 0;
			}
			foreach (GameObject go in scene.GetRootGameObjects())
			{
				if (go.activeInHierarchy)
					Lifecycle.Activate(go);
			}
		}

		internal static void Reset()
		{
			loaded.Clear();
			pending.Clear();
			loadingHandle = 0;
			Scene first = new Scene { handle = nextHandle++, sceneName = firstSceneName };
			loaded.Add(first);
			activeHandle = first.handle;
		}
	}
}
