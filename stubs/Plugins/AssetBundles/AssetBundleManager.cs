// Stand-in for AssetBundles.AssetBundleManager: there are no bundles here, so it works as the editor's simulation mode does, loading scenes by name and assets from the project's resources.
using System;
using UnityEngine;

namespace AssetBundles
{
	public class AssetBundleManager
	{
		static string baseDownloadingURL = "";

		public static bool SimulateAssetBundleInEditor
		{
			get { return true; }
		}

		public static string[] ActiveVariants { get; set; }

		public static void SetSourceAssetBundleDirectory(string relativePath)
		{
			baseDownloadingURL = relativePath;
		}

		public static AssetBundleLoadOperation Initialize()
		{
			Debug.Log("AssetBundleManager: simulating the bundles of " + baseDownloadingURL);
			return new AssetBundleLoadAssetOperation(null);
		}

		public static LoadedAssetBundle GetLoadedAssetBundle(string assetBundleName, out string error)
		{
			error = "Asset bundle " + assetBundleName + " is not loaded: bundles are simulated";
			return null;
		}

		public static AssetBundleLoadAssetOperation LoadAssetAsync(string assetBundleName, string assetName, Type type)
		{
			return new AssetBundleLoadAssetOperation(Resources.Load(assetName, type));
		}

		public static AssetBundleLoadOperation LoadLevelAsync(string assetBundleName, string levelName, bool isAdditive)
		{
			return new AssetBundleLoadLevelOperation(levelName, isAdditive);
		}
	}
}
