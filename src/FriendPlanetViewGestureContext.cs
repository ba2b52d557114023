/*
 * Handles gestures on a friend's planet. Press, flick, pan and scale go to the camera view. A tap
 * picks an object by raycast and passes it to that object's interactor. Tapping a focusable object
 * starts a camera move toward it, and the camera's Focused or FocusCanceled event then completes
 * or drops that pending focus.
 */
using System;

using UnityEngine;
using TouchScript.Gestures;
using Lazy;
using IoC;
using PrinceCamera;
using Controllers;

public class FriendPlanetViewGestureContext : GesturesContext
{
    public PressGesture Press;

    public FlickGesture Flick;

    public Controllers.PanGesture Pan;

    public Controllers.ScaleGesture Scale;

    public TapGesture Tap;

    /// <summary>
    /// The object the camera is moving toward. It is non-null only between a focusing tap and the
    /// camera's Focused or FocusCanceled event, and it also marks whether the camera handlers are
    /// attached.
    /// </summary>
    public IAbstractObjectController focus;

    private LazyDependency<FlyingMessageController> _flyingMessageController = new LazyDependency<FlyingMessageController>(false);
	protected FlyingMessageController flyingMessageController {get{return _flyingMessageController.Force;}}

	private LazyDependency<FriendsController> _friendsController = new LazyDependency<FriendsController>();
	protected FriendsController friendsController {get{return _friendsController.Force;}}

    private LazyDependency<CameraPlanetView> _cameraPlanetView = new LazyDependency<CameraPlanetView>(false);
    protected CameraPlanetView cameraPlanetView { get { return _cameraPlanetView.Force; } }

    private LazyDependency<GesturesContextManager> _gesturesContextManager = new LazyDependency<GesturesContextManager>(false);
    protected GesturesContextManager gesturesContextManager { get { return _gesturesContextManager.Force; } }

    private LazyDependency<ObjectFocusGesturesContext> _objectFocusGesturesContext = new LazyDependency<ObjectFocusGesturesContext>(false);
    protected ObjectFocusGesturesContext objectFocusGesturesContext { get { return _objectFocusGesturesContext.Force; } }

	protected override void Awake()
	{
		base.Awake();

		IoCContainer.RegisterInstance<FriendPlanetViewGestureContext>(this);

	}

    private LazyDependency<WorldController> _worldController = new LazyDependency<WorldController>(false);
    protected WorldController worldController { get { return _worldController.Force; } }
	
	/// <summary>
	/// Every handler added here is removed in unsubscribe. Keep the two lists matched, so that no
	/// handler is left attached or added twice.
	/// </summary>
	protected override void subscribe()
	{
		base.subscribe();
		Flick.Flicked += flickedHandler;
		Press.Pressed += pressedHandler;
		Pan.Transformed += pannedHandler;
		Pan.TransformCompleted += panCompletedHandler;
		Scale.Transformed += scaledHandler;
		Scale.TransformCompleted += scaleCompletedHandler;

		Tap.Tapped += tappedHandler;
	}

	protected override void unsubscribe()
	{
		base.unsubscribe();
		Flick.Flicked -= flickedHandler;
		Press.Pressed -= pressedHandler;
		Pan.Transformed -= pannedHandler;
		Pan.TransformCompleted -= panCompletedHandler;
		Scale.Transformed -= scaledHandler;
		Scale.TransformCompleted -= scaleCompletedHandler;

		Tap.Tapped -= tappedHandler;
	}

    /// <summary>
    /// Both camera handlers are detached first, so each pending focus is completed once. The object
    /// focus context is pushed before it receives the object, and only for interactors that keep
    /// focus; OnFocused runs in either case.
    /// </summary>
    void HandleCameraFocused()
    {
        Events.GameEvents.Camera[Events.CameraEventType.Focused] -= HandleCameraFocused;
        Events.GameEvents.Camera[Events.CameraEventType.FocusCanceled] -= HandleCameraFocusCanceled;
		if (focus.Interactor.KeepInFocus) {
        	gesturesContextManager.pushContext(objectFocusGesturesContext);
			objectFocusGesturesContext.Focus = focus;
        }
		focus.Interactor.OnFocused();
        focus = null;
    }

    /// <summary>
    /// A canceled move detaches both handlers and forgets the pending object without calling any
    /// interactor.
    /// </summary>
    void HandleCameraFocusCanceled()
    {
        Events.GameEvents.Camera[Events.CameraEventType.Focused] -= HandleCameraFocused;
        Events.GameEvents.Camera[Events.CameraEventType.FocusCanceled] -= HandleCameraFocusCanceled;
        focus = null;
    }

	/// <summary>
	/// Casts a ray from the main camera through the tap point against a fixed layer mask. The
	/// controller is taken from the hit collider or its parents; a hit with no controller is
	/// ignored.
	/// </summary>
	private void tappedHandler(object sender, EventArgs e)
	{
        Ray ray = Camera.main.ScreenPointToRay(Tap.ScreenPosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, float.PositiveInfinity, 12099072))
        {
            IAbstractObjectController controller = hit.collider.GetComponentInParent<IAbstractObjectController>();
            if (controller == null)
            {
                return;
            }
            var locationModel = worldController.getLocation(controller.Model.Position.Location).Model;
            // Objects in locked locations get only a locked_exp message.
            if (locationModel.Locked)
            {
                flyingMessageController.emit("locked_exp");
                return;
            }

            // With zero actions left, no interactor is called at all; only the no_friend_actions
            // message appears.
            if (friendsController.currentFriend.actionsRest == 0)
            {
                flyingMessageController.emit("no_friend_actions", controller);
            }
            else
            {
                if (controller.Interactor.Focusable)
                {
                    controller.Interactor.OnTapped();
                    // Handlers are attached only when no focus is pending, so a second tap during
                    // a camera move doesn't attach them twice.
                    if (focus == null)
                    {
                        Events.GameEvents.Camera[Events.CameraEventType.Focused] += HandleCameraFocused;
                        Events.GameEvents.Camera[Events.CameraEventType.FocusCanceled] += HandleCameraFocusCanceled;
                    }
                    // Tapping the pending object again doesn't restart the move. Example: tap A,
                    // then tap B before the camera arrives. Focus becomes B, the camera retargets,
                    // and Focused hands B to its interactor.
                    if (focus != controller)
                    {
                        focus = controller;
                        cameraPlanetView.focusOnObject(controller);
                    }
                }
                else
                {
                    controller.Interactor.OnTapped();
                }
            }
        }
	}

	private void pannedHandler(object sender, EventArgs e) {
		cameraPlanetView.pannedHandler(Pan);
	}
	private void panCompletedHandler(object sender, EventArgs e) {
		cameraPlanetView.panCompletedHandler(Pan);
	}

	private void scaledHandler(object sender, EventArgs e) {
		cameraPlanetView.scaledHandler(Scale, true);
	}
	private void scaleCompletedHandler(object sender, EventArgs e) {
		cameraPlanetView.scaleCompletedHandler(Scale);
	}

	private void flickedHandler(object sender, EventArgs e) {
		cameraPlanetView.flickedHandler(Flick);
	}

	private void pressedHandler(object sender, EventArgs e) {
		cameraPlanetView.pressedHandler(Press);
	}
}
