// Stand-in for UnityEngine.RectOffset: left and top insets.
using System;

namespace UnityEngine
{
	[Serializable]
	public class RectOffset
	{
		public int left;
		public int top;
	}
}
