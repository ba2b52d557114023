/*
 * Shows a mark at a tapped screen point and hides it again after Lifetime seconds; it registers as
 * ITapVisualizer on Awake and starts hidden.
 */
using System.Collections;
using Controllers;
using IoC;
using UnityEngine;

namespace UIControllers
{
	/// <summary>
	/// Shows a mark at the tapped point for Lifetime seconds.
	/// </summary>
	public class TapVisualizerUIController : LoggableBehaviour, ITapVisualizer
	{
		public RectTransform Mark;
		public float Lifetime = 0.5f;

		protected override void Awake()
		{
			base.Awake();
			IoCContainer.RegisterInstance<ITapVisualizer>(this);
			Mark.gameObject.SetActive(false);
		}

		public void visualize(Vector2 screenPosition)
		{
			Mark.position = screenPosition;
			Mark.gameObject.SetActive(true);
			// All coroutines of the behaviour are stopped first, so the hide timer of an earlier
			// tap cannot hide the new mark early.
			StopAllCoroutines();
			StartCoroutine(lateHide());
		}

		private IEnumerator lateHide()
		{
			yield return new WaitForSeconds(Lifetime);
			Mark.gameObject.SetActive(false);
		}
	}
}
