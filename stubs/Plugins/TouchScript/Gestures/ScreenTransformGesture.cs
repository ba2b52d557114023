// Stand-in for TouchScript's ScreenTransformGesture: fingers moving on the screen translate and scale.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TouchScript.Gestures
{
	public class ScreenTransformGesture : Gesture, ITransformGesture
	{
		public event EventHandler<EventArgs> TransformStarted;

		public event EventHandler<EventArgs> Transformed;

		public event EventHandler<EventArgs> TransformCompleted;

		public Vector2 DeltaPosition { get; private set; }

		public float DeltaScale { get; private set; }

		public void ApplyTransform(Transform target)
		{
			target.position += (Vector3)DeltaPosition;
			target.localScale *= DeltaScale;
		}

		/// <summary>
		/// One finger dragged from one screen position to another in the given number of moves; returns how many
		/// gestures of type T recognized it.
		/// </summary>
		public static int drag<T>(Vector2 from, Vector2 to, int moves) where T : ScreenTransformGesture
		{
			var positions = new List<Vector2[]>();
			for (int i = 1; i <= moves; i++)
				positions.Add(new[] { Vector2.Lerp(from, to, (float)i / moves) });
			return recognizeTransform(touch<T>(from), positions);
		}

		/// <summary>
		/// Two fingers around a screen point moved apart (scale above 1) or together in one move; returns how many
		/// gestures of type T recognized it.
		/// </summary>
		public static int pinch<T>(Vector2 centre, float distance, float scale) where T : ScreenTransformGesture
		{
			var half = new Vector2(distance / 2, 0);
			var positions = new List<Vector2[]> { new[] { centre - half * scale, centre + half * scale } };
			return recognizeTransform(touch<T>(centre - half, centre + half), positions);
		}

		private static int recognizeTransform<T>(List<T> gestures, List<Vector2[]> moves) where T : ScreenTransformGesture
		{
			int count = 0;
			foreach (var gesture in gestures)
			{
				if (gesture.shouldBegin())
				{
					gesture.raise(gesture.TransformStarted);
					foreach (var move in moves)
						gesture.move(move);
					gesture.DeltaPosition = Vector2.zero;
					gesture.DeltaScale = 1f;
					gesture.raise(gesture.TransformCompleted);
					count++;
				}
				gesture.liftTouches();
			}
			return count;
		}

		private void move(Vector2[] positions)
		{
			float spread = this.spread();
			moveTouches(positions);
			DeltaPosition = ScreenPosition - PreviousScreenPosition;
			DeltaScale = spread > 0 ? this.spread() / spread : 1f;
			raise(Transformed);
		}

		private float spread()
		{
			var touches = ActiveTouches;
			return touches.Count < 2 ? 0 : (touches[1].Position - touches[0].Position).magnitude;
		}
	}
}
