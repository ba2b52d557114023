// Stand-in for AssetBundles.LoadedAssetBundle: a bundle the manager holds.
using UnityEngine;

namespace AssetBundles
{
	public class LoadedAssetBundle
	{
		public AssetBundle m_AssetBundle;
	}
}
