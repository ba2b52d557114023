// Stand-in for TouchScript's TouchLayer: a component that hands touches to the gestures of its object when it and its delegate let them through.
using System.Collections.Generic;
using UnityEngine;
using TouchScript.Gestures;

namespace TouchScript.Layers
{
	public abstract class TouchLayer : MonoBehaviour
	{
		public ILayerDelegate Delegate { get; set; }

		public virtual bool ShouldReceiveTouch(TouchPoint touch)
		{
			return Delegate == null || Delegate.ShouldReceiveTouch(this, touch);
		}

		/// <summary>
		/// The enabled gestures of type T on the objects of every enabled layer that accepts all the touches.
		/// </summary>
		public static List<T> gesturesReachedBy<T>(List<TouchPoint> touches) where T : Gesture
		{
			var result = new List<T>();
			foreach (var layer in FindObjectsOfType<TouchLayer>())
			{
				if (!layer.isActiveAndEnabled || !touches.TrueForAll(layer.ShouldReceiveTouch))
					continue;
				foreach (var gesture in layer.GetComponents<T>())
				{
					if (gesture.isActiveAndEnabled && !result.Contains(gesture))
						result.Add(gesture);
				}
			}
			return result;
		}
	}
}
