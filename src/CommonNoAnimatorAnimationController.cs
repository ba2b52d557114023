/*
 * Returns the first child tagged "Scale On Tap" as the transform to animate on tap.
 */
using UnityEngine;
using Utils;

public class CommonNoAnimatorAnimationController : NoAnimatorAnimationController
{
	protected override Transform getTransformToAnimateOnTap(){
		return transform.findFirstChildWithTag("Scale On Tap", false);
	}
}
