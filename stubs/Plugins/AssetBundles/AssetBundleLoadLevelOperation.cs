// Stand-in for AssetBundles.AssetBundleLoadLevelOperation: loads a scene by name through the engine's scene loading.
using UnityEngine;
using UnityEngine.SceneManagement;

namespace AssetBundles
{
	/// <summary>
	/// Loads the scene through SceneManager at once, with no bundle to wait for.
	/// </summary>
	public class AssetBundleLoadLevelOperation : AssetBundleLoadOperation
	{
		readonly AsyncOperation request;

		public AssetBundleLoadLevelOperation(string levelName, bool isAdditive)
		{
			request = SceneManager.LoadSceneAsync(levelName, isAdditive ? LoadSceneMode.Additive : LoadSceneMode.Single);
		}

		public override bool IsDone()
		{
			return request.isDone;
		}

		public override float Progress
		{
			get { return request.progress; }
		}

		public override bool AllowSceneActivation
		{
			get { return request.allowSceneActivation; }
			set { request.allowSceneActivation = value; }
		}
	}
}
