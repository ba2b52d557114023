/*
 * Makes taps on the rose animate the child tagged "Rose Flowerbed".
 */
using UnityEngine;
using Utils;

public class RoseAnimationController : NoAnimatorAnimationController {
	protected override Transform getTransformToAnimateOnTap() {
		return this.findFirstChildWithTag("Rose Flowerbed");
	}
}
