// Stand-in for UnityEngine.Screen: the screen size (settable) and sleep timeout.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}
}
