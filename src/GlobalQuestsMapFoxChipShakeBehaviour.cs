/*
 * Animator state behaviour that clears the fox chip's Shakes flag when its state exits. The chip
 * controller is injected by IoCContainer.BuildUp, which ActionLazy runs only on the first exit.
 */
using IoC;

using Lazy;

using UIControllers;
using UnityDI;
using UnityEngine;


public class GlobalQuestsMapFoxChipShakeBehaviour: StateMachineBehaviour
{
    protected ActionLazy buildUp;
    [Dependency]
    public GlobalQuestsMapFoxChipUIController GlobalQuestsMapFoxChipUIController { private get; set; }


    public GlobalQuestsMapFoxChipShakeBehaviour()
    {
        buildUp = new ActionLazy(() => IoCContainer.BuildUp(this));
    }
    

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        buildUp.force();

        GlobalQuestsMapFoxChipUIController.Shakes = false;
    }
}
