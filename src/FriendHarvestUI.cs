/*
 * Drag UI for harvesting on a friend's planet, registered in the IoC container; dragging switches
 * to FriendHarvestGesturesContext.
 */
using UnityEngine;
 
using Controllers;
using UIControllers;

using IoC;
using Lazy;


public class FriendHarvestUI : FriendPanningActionUI<SeedbedController, FriendHarvestGesturesContext> {
    protected override void Awake() {
        base.Awake();
        IoCContainer.RegisterInstance<FriendHarvestUI>(this);
    }
}
