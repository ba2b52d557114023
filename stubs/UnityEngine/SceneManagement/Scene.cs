// Stand-in for UnityEngine.SceneManagement.Scene: a handle to a loaded scene.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal int handle;
		internal string sceneName;

		public string name
		{
			get { return sceneName; }
		}

		public bool isLoaded
		{
			get { return handle != 0 && SceneManager.IsLoaded(handle); }
		}

		public bool IsValid()
		{
			return handle != 0;
		}

		/// <summary>
		/// For a scene that is not loaded this gives an array; Unity throws ArgumentException
		/// instead.
		/// </summary>
		public GameObject[] GetRootGameObjects()
		{
			List<GameObject> roots = new List<GameObject>();
			foreach (GameObject go in Lifecycle.AllGameObjects())
			{
				if (go.transform.parent == null && go.sceneHandle == handle)
					roots.Add(go);
			}
			return roots.ToArray();
		}

		public override bool Equals(object other)
		{
			return other is Scene && ((Scene)other).handle == handle;
		}

		public override int GetHashCode()
		{
			return handle;
		}
	}
}
