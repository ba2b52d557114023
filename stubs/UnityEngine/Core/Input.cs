// Stand-in for UnityEngine.Input: keys read from Engine.pressedKeys, which the Player sets.
namespace UnityEngine
{
	public static class Input
	{
		public static bool GetKey(KeyCode key)
		{
			return Engine.pressedKeys.Contains(key);
		}
	}
}
