// Stand-in for UnityEngine.AssetBundle: a bundle whose assets are the project's resources of the same name.
namespace UnityEngine
{
	public class AssetBundle
	{
		public T LoadAsset<T>(string name) where T : Object
		{
			return Resources.Load<T>(name);
		}
	}
}
