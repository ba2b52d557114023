/*
 * Drives the four part animations of a pond thorn. Each chop plays the chopped animation of one
 * part, chosen by the thorn's stage modulo 4. disappear runs all four disappear animations as one
 * chain, from A to D. Taps, appear and the tap transform do nothing.
 */
using System.Collections;
using UnityEngine;

public class PondThornAnimationController : NoAnimatorAnimationController, IGarbageAnimationController
{
    public GarbageAnimationController animationA;
    public GarbageAnimationController animationB;
    public GarbageAnimationController animationC;
    public GarbageAnimationController animationD;

    public PondThornController pondThornController;

    public override void tapped(float? tapAnimationMagnitude = null, float? tapAnimationSpeed = null)
    {
        // Do nothing
    }

    public void chopped()
    {
        int stage = pondThornController.getStage();

        // Example: stage 7 gives 7 % 4 = 3, so A plays; stage 4 gives 0, so D plays. Only one
        // branch runs per chop.
        if(stage % 4 == 3) {
            animationA.chopped();
        }

        if(stage % 4 == 2) {
            animationB.chopped();
        }

        if(stage % 4 == 1) {
            animationC.chopped();
        }

        if(stage % 4 == 0) {
            animationD.chopped();
        }
    }

    public void disappear()
    {
        runAnimation(new AnimationsChain(new IEnumerator[] { animationA.getDisappearAnimation(), animationB.getDisappearAnimation(), animationC.getDisappearAnimation(), animationD.getDisappearAnimation() }));
    }

    public void appear()
    {
    }
    
    protected override Transform getTransformToAnimateOnTap()
    {
        return null;
    }
}
