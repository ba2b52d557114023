// Stand-in for the engine's player loop: the Player and tests step frames, pause, quit and set the loaders through it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		public static Action<string, bool> sceneLoader;
		public static Func<string, Type, Object> resourceLoader = Resources.DefaultLoader;
		public static readonly HashSet<KeyCode> pressedKeys = new HashSet<KeyCode>();
		public static bool quitRequested { get; private set; }

		public static void Frame(float deltaTime)
		{
			Time.Advance(deltaTime);
			SceneManagement.SceneManager.ProcessPending();
			Lifecycle.RunStarts();
			// FixedUpdate runs once per frame here, while Unity's player loop runs it zero or more
			// times to keep a fixed timestep.
			Lifecycle.SendToLive("FixedUpdate", true);
			Coroutines.Resume(Coroutines.Phase.Fixed);
			Lifecycle.SendToLive("Update", true);
			Invokes.Process();
			Coroutines.Resume(Coroutines.Phase.Update);
			Animator.UpdateAll(Time.deltaTime);
			Lifecycle.SendToLive("LateUpdate", true);
			Coroutines.Resume(Coroutines.Phase.EndOfFrame);
			Lifecycle.ProcessDestroyQueue();
		}

		public static void Pause(bool paused)
		{
			Lifecycle.SendToActive("OnApplicationPause", paused);
		}

		public static void Quit()
		{
			if (quitRequested)
				return;
			quitRequested = true;
			Lifecycle.SendToActive("OnApplicationQuit");
			PlayerPrefs.Save();
		}

		public static GameObject CreatePrefab(string name, Action<GameObject> build = null)
		{
			Lifecycle.creatingAsset = true;
			try
			{
				GameObject prefab = new GameObject(name);
				if (build != null)
					build(prefab);
				return prefab;
			}
			finally
			{
				Lifecycle.creatingAsset = false;
			}
		}

		public static void Reset()
		{
			Lifecycle.Reset();
			Coroutines.Reset();
			Invokes.Reset();
			Animator.ResetAll();
			Time.Reset();
			pressedKeys.Clear();
			Resources.Reset();
			SceneManagement.SceneManager.Reset();
			PlayerPrefs.Reset();
			Application.Reset();
			quitRequested = false;
		}
	}
}
