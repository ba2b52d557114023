using UnityEngine;

/// <summary>
/// Turns pivot once around its Z axis in duration seconds, and waits until the turn is done.
/// </summary>
public class WaitForFullZTurnover : CustomYieldInstruction
{
	private Transform pivot;
	private float duration;
	private float turned;

	public WaitForFullZTurnover(Transform pivot, float duration)
	{
		this.pivot = pivot;
		this.duration = duration;
	}

	public override bool keepWaiting
	{
		get
		{
			float step = Mathf.Min(360f * UnityEngine.Time.deltaTime / duration, 360f - turned);
			pivot.Rotate(new Vector3(0, 0, 1), step);
			turned += step;
			return turned < 360f;
		}
	}
}
