// Stand-in for AssetBundles.AssetBundleLoadOperation (the asset-bundle manager sample, as the game extended it): a load that a coroutine waits on.
using System.Collections;

namespace AssetBundles
{
	public abstract class AssetBundleLoadOperation : IEnumerator
	{
		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return !IsDone();
		}

		public void Reset()
		{
		}

		public abstract bool IsDone();

		public virtual float Progress
		{
			get { return IsDone() ? 1f : 0f; }
		}

		public virtual bool AllowSceneActivation { get; set; }
	}
}
