// Stand-in for UnityEngine.GUIUtility: the clipboard as a plain string.
namespace UnityEngine
{
	public static class GUIUtility
	{
		public static string systemCopyBuffer = "";
	}
}
