/*
 * Runs several enumerators one after another, stepping only the current one on each MoveNext, and
 * fires onComplete once all of them are exhausted.
 */
using System.Collections;
using UnityEngine;

public class AnimationsChain : AbstractAnimation
{
	private int current;

	private IEnumerator[] animations;

	public AnimationsChain (params IEnumerator[] animations)
	{
		this.animations = animations;
	}

	#region IEnumerator implementation

	/// <summary>
	/// On the call where a child ends, this still returns true. The next call fires onComplete and
	/// returns false, and each later call does the same.
	/// </summary>
	public override bool MoveNext ()
	{
		if (current < animations.Length) {
			if (!animations [current].MoveNext ()) {
				++current;
			}

			return true;
		} else {
			fireOnCompleteEvent ();

			return false;
		}
	}

	public override void Reset ()
	{
		for (int i = 0; i < animations.Length; ++i) {
			animations [i].Reset ();
		}

		current = 0;
	}

	public override object Current {
		get {
			return null;
		}
	}

	#endregion
}
