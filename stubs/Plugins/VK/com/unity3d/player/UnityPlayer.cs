// Stand-in for the Java class com.unity3d.player.UnityPlayer: holds the app's activity.
namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static readonly UnityPlayerActivity currentActivity = new UnityPlayerActivity();
	}
}
