// Stand-in for TouchScript's Gesture: base of the gesture components; a touch put on the screen reaches it through a TouchLayer, its Delegate lets it through and lets it begin.
using System;
using System.Collections.Generic;
using UnityEngine;
using TouchScript.Layers;

namespace TouchScript.Gestures
{
	public abstract class Gesture : MonoBehaviour
	{
		private static int nextTouchId;

		[SerializeField]
		private List<Gesture> friendlyGestures = new List<Gesture>();

		private List<TouchPoint> activeTouches = new List<TouchPoint>();

		public IGestureDelegate Delegate { get; set; }

		public Vector2 ScreenPosition { get; private set; }

		public Vector2 PreviousScreenPosition { get; private set; }

		public Vector2 NormalizedScreenPosition
		{
			get { return normalize(ScreenPosition); }
		}

		public Vector2 PreviousNormalizedScreenPosition
		{
			get { return normalize(PreviousScreenPosition); }
		}

		public IList<TouchPoint> ActiveTouches
		{
			get { return activeTouches.AsReadOnly(); }
		}

		public bool IsFriendly(Gesture gesture)
		{
			return friendlyGestures.Contains(gesture) || gesture.friendlyGestures.Contains(this);
		}

		/// <summary>
		/// Puts fingers on the screen: every gesture of type T on an enabled layer that accepts all of them, and
		/// whose delegate lets each of them through, takes them.
		/// </summary>
		protected static List<T> touch<T>(params Vector2[] screenPositions) where T : Gesture
		{
			var touches = new List<TouchPoint>();
			foreach (var position in screenPositions)
				touches.Add(new TouchPoint(++nextTouchId, position));

			var result = new List<T>();
			foreach (var gesture in TouchLayer.gesturesReachedBy<T>(touches))
			{
				if (gesture.receive(touches))
					result.Add(gesture);
			}
			return result;
		}

		/// <summary>
		/// Begins each gesture that its delegate lets begin, raises its event and lifts its fingers; returns how many
		/// were recognized.
		/// </summary>
		protected static int recognize<T>(List<T> gestures, Func<T, EventHandler<EventArgs>> recognizedEvent) where T : Gesture
		{
			int count = 0;
			foreach (var gesture in gestures)
			{
				if (gesture.shouldBegin())
				{
					gesture.raise(recognizedEvent(gesture));
					count++;
				}
				gesture.liftTouches();
			}
			return count;
		}

		private bool receive(List<TouchPoint> touches)
		{
			foreach (var touch in touches)
			{
				if (Delegate != null && !Delegate.ShouldReceiveTouch(this, touch))
					return false;
			}
			activeTouches = touches;
			ScreenPosition = PreviousScreenPosition = centre();
			return true;
		}

		protected bool shouldBegin()
		{
			return Delegate == null || Delegate.ShouldBegin(this);
		}

		protected void raise(EventHandler<EventArgs> handler)
		{
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		protected void moveTouches(params Vector2[] screenPositions)
		{
			for (int i = 0; i < activeTouches.Count && i < screenPositions.Length; i++)
				activeTouches[i].move(screenPositions[i]);
			PreviousScreenPosition = ScreenPosition;
			ScreenPosition = centre();
		}

		protected void liftTouches()
		{
			activeTouches = new List<TouchPoint>();
		}

		private Vector2 centre()
		{
			var sum = Vector2.zero;
			foreach (var touch in activeTouches)
				sum += touch.Position;
			return activeTouches.Count == 0 ? sum : sum / activeTouches.Count;
		}

		private static Vector2 normalize(Vector2 screenPosition)
		{
			return new Vector2(screenPosition.x / Screen.width, screenPosition.y / Screen.height);
		}
	}
}
