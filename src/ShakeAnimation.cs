/*
 * Shakes a transform sideways with a decaying sine, then puts it back where it was on the first
 * MoveNext and fires onComplete.
 */
using UnityEngine;

public class ShakeAnimation : AbstractAnimation
{
	private Transform transform;
	private float speed;
	private float magnitudeDecrease;
	private float duraction;

	private Vector3? sourcePosition = null;
	private float? startTime = null;
	private float timePassed;

	public ShakeAnimation (Transform transform, float speed, float magnitudeDecrease, float duration)
	{
		this.transform = transform;
		this.speed = speed;
		this.magnitudeDecrease = magnitudeDecrease;
		this.duraction = duration;

		Reset ();
	}

	#region IEnumerator implementation

	public override bool MoveNext ()
	{
		if (!startTime.HasValue) {
			sourcePosition = transform.localPosition;
			startTime = Time.time;
		}

		// The check uses the time from the previous step, so the step that passes duraction still
		// moves the transform and the next step restores it.
		bool endOfRun = timePassed < duraction; 

		if (endOfRun) {
			// Elapsed time is multiplied by speed, and duraction is measured in these units, e.g.
			// speed 2 with duration 4 lasts 2 real seconds.
			timePassed = (Time.time - startTime.Value) * speed;
			// newX becomes the local x itself, not an offset. At t = 0.25 with magnitudeDecrease
			// 100, it is about 42.5 / 100 = 0.43.
			float newX = Mathf.Exp (4 - timePassed) * Mathf.Sin (2 * Mathf.PI * timePassed) / magnitudeDecrease;

			transform.localPosition = new Vector3 (newX, sourcePosition.Value.y, sourcePosition.Value.z);
		} else {
			transform.localPosition = sourcePosition.Value;
			fireOnCompleteEvent ();
		}

		return endOfRun;
	}

	public override void Reset ()
	{
		sourcePosition = null;
		startTime = null;
		timePassed = 0.0f;
	}

	public override object Current {
		get {
			return null;
		}
	}

	#endregion
}
