// Stand-in for UnityEngine.Input: keys read from Engine.pressedKeys, which the Player sets.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> previous = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key)
		{
			return Engine.pressedKeys.Contains(key);
		}

		internal static void EndFrame()
		{
			previous.Clear();
			previous.UnionWith(Engine.pressedKeys);
		}

		internal static void Reset()
		{
			previous.Clear();
		}
	}
}
