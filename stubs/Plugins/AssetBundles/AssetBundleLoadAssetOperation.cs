// Stand-in for AssetBundles.AssetBundleLoadAssetOperation: an asset load, done at once from the project's resources.
using UnityEngine;

namespace AssetBundles
{
	public class AssetBundleLoadAssetOperation : AssetBundleLoadOperation
	{
		readonly Object asset;

		public AssetBundleLoadAssetOperation(Object asset)
		{
			this.asset = asset;
		}

		public T GetAsset<T>() where T : Object
		{
			return asset as T;
		}

		public override bool IsDone()
		{
			return true;
		}
	}
}
