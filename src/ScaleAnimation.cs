/*
 * Eases a transform's localScale from sourceScale toward targetScale, one step per MoveNext. Once
 * within 0.05 of the target, it snaps to the target and fires onComplete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScaleAnimation : AbstractAnimation
{
	private Transform transform;
	private Vector3 sourceScale;
	private Vector3 targetScale;
	private float speed;
	private bool running;

	public ScaleAnimation (Transform transform, Vector3 sourceScale, Vector3 targetScale, float speed)
	{
		this.transform = transform;
		this.sourceScale = sourceScale;
		this.targetScale = targetScale;
		this.speed = speed;

		running = false;
	}

	#region IEnumerator implementation

	public override bool MoveNext ()
	{
		// The first step snaps the scale to sourceScale through Reset, whatever the transform's
		// scale is at that moment.
		if (!running) {
			running = true;

			Reset ();
		}

		float difference = (transform.localScale - targetScale).magnitude;
		bool endOfRun = difference > 0.05f;

		// Each step covers deltaTime times speed of the remaining gap, e.g. speed 10 at 0.02 s
		// closes 20% per frame.
		transform.localScale = endOfRun ? Vector3.Lerp (transform.localScale, targetScale, Time.deltaTime * speed) : targetScale;

		if (!endOfRun) {
			fireOnCompleteEvent ();
		}

		return endOfRun;
	}

	public override void Reset ()
	{
		running = true;
		transform.localScale = sourceScale;
	}

	public override object Current {
		get {
			return null;
		}
	}

	#endregion
}
