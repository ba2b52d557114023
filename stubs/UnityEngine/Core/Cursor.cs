// Stand-in for UnityEngine.Cursor: remembers the cursor texture; nothing is drawn.
namespace UnityEngine
{
	public static class Cursor
	{
		internal static Texture2D texture;

		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
		{
			Cursor.texture = texture;
		}
	}
}
