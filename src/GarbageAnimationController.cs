/*
 * Animates garbage objects. chopped shakes the tap transform using the public chop speed, minimum
 * factor and duration. appear and disappear scale the first child tagged Garbage Scale On Last
 * Chop using tapAnimationMagFactor and disappearAnimationSpeed. getDisappearAnimation builds the
 * disappear animation without running it.
 */
using Controllers;
using UnityEngine;
using Lazy;
using Utils;

public class GarbageAnimationController : CommonNoAnimatorAnimationController, IGarbageAnimationController
{
	public float chopAnimationSpeed = 5;
	public float chopAnimationMinFactor = 400;
	public float chopAnimationDuration = 2;
	public float disappearAnimationSpeed = 10;
	
	public void chopped()
	{
		runAnimation (new ShakeAnimation (getTransformToAnimateOnTap (), chopAnimationSpeed, chopAnimationMinFactor, chopAnimationDuration));
	}
	public void disappear()
	{
		runAnimation (getDisappearAnimation ());
	}
	public void appear()
	{
		runAnimation (new AppearAnimation (this.findFirstChildWithTag("Garbage Scale On Last Chop", false), tapAnimationMagFactor, disappearAnimationSpeed));
	}
	public IAnimation getDisappearAnimation()
	{
		return new DisappearAnimation (this.findFirstChildWithTag("Garbage Scale On Last Chop", false), tapAnimationMagFactor, disappearAnimationSpeed);
	}
}
