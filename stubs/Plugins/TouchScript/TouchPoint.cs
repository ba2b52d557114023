// Stand-in for TouchScript's TouchPoint: one finger on the screen.
using UnityEngine;

namespace TouchScript
{
	public class TouchPoint
	{
		public int Id { get; private set; }

		public Vector2 Position { get; private set; }

		public Vector2 PreviousPosition { get; private set; }

		public TouchPoint(int id, Vector2 position)
		{
			Id = id;
			Position = position;
			PreviousPosition = position;
		}

		public void move(Vector2 position)
		{
			PreviousPosition = Position;
			Position = position;
		}
	}
}
