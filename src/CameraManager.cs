/*
 * Saves the main camera's view mode and zoom in settings and copies its field of view onto a
 * second, tagged arrangement camera. Awake caches both cameras and registers the instance.
 * OnEnable hooks a field-of-view sync, delayed by one frame, to the camera move and view-enter
 * events. initializeCamera then hooks handlers that save the view state and zoom on each event. It
 * also forces the animator into the saved view and arms a one-shot handler that, once that view is
 * entered, stops message pending and restores the saved zoom.
 */
using System.Collections;
using Controllers;
using UIControllers;
using UnityEngine;
using Lazy;
using Events;
using IoC;
using PrinceCamera;

public class CameraManager : LoggableBehaviour {

	/// <summary>
	/// Each wrapper is read through the matching property below, which returns its Force value.
	/// </summary>
	private LazyDependency<GesturesContextManager> _gesturesContextManager = new LazyDependency<GesturesContextManager>(false);
	private LazyDependency<MessageUIController> _messageUIController = new LazyDependency<MessageUIController>(false);
	private LazyDependency<ISettingsManager> _settingsManager = new LazyDependency<ISettingsManager>(false);
	private LazyDependency<CameraPlanetView> _cameraPlanetView = new LazyDependency<CameraPlanetView> (false);

    private Animator cameraAnimator;
    private Camera arrangementCamera;

	protected GesturesContextManager gesturesContextManager {
		get {
			return _gesturesContextManager.Force;
		}
	}

	protected MessageUIController messageUIController {
		get {
			return _messageUIController.Force;
		}
	}

	protected ISettingsManager settingsManager {
		get {
			return _settingsManager.Force;
		}
	}

    protected CameraPlanetView cameraPlanetView
    {
        get
        {
            return _cameraPlanetView.Force;
        }
    }

    protected override void Awake()
    {
        base.Awake();

        cameraAnimator = Camera.main.GetComponent<Animator>();

        IoCContainer.RegisterInstance<CameraManager>(this);

        // Needs an object tagged Arrangement Camera. If none exists, FindGameObjectWithTag returns
        // null and GetComponent throws.
        arrangementCamera = GameObject.FindGameObjectWithTag("Arrangement Camera").GetComponent<Camera>();
    }

    private void OnEnable() {
        GameEvents.Camera[CameraEventType.Moved] += lateSyncArrangementCameraParams;
        GameEvents.Camera[CameraEventType.PlanetViewEnter] += lateSyncArrangementCameraParams;
        GameEvents.Camera[CameraEventType.SpaceViewEnter] += lateSyncArrangementCameraParams;
    }

    private void OnDisable() {
		GameEvents.Camera[CameraEventType.Moved] -= lateSyncArrangementCameraParams;
		GameEvents.Camera[CameraEventType.PlanetViewEnter] -= lateSyncArrangementCameraParams;
		GameEvents.Camera[CameraEventType.SpaceViewEnter] -= lateSyncArrangementCameraParams;
    }

    public void initializeCamera()
    {
        // OnDisable does not remove these three handlers; it only detaches the field-of-view sync.
        GameEvents.Camera[CameraEventType.SpaceViewEnter] += OnCameraSpaceViewEnter;
        GameEvents.Camera[CameraEventType.PlanetViewEnter] += OnCameraPlanetViewEnter;
        GameEvents.Camera[CameraEventType.Moved] += OnCameraZoomed;

        gesturesContextManager.clearStack();

        SettingsModel model = settingsManager.getSettings();

        // Only the enter event that matches the saved state is watched, so
        // onInitTransitionComplete runs when the forced transition reaches that state. Any other
        // cameraState value forces nothing.
        switch (model.cameraState)
        {
            case SettingsModel.CameraState.Space:
                GameEvents.Camera[CameraEventType.SpaceViewEnter] += onInitTransitionComplete;
                forceSpaceView();
                break;
            case SettingsModel.CameraState.Planet:
                GameEvents.Camera[CameraEventType.PlanetViewEnter] += onInitTransitionComplete;
                forcePlanetView();
                break;
        }
    }

    /// <summary>
    /// Detaches from both events so it runs only once. It then releases pended messages and applies
    /// the saved zoom, but only if the planet view currently holds a camera.
    /// </summary>
    private void onInitTransitionComplete()
    {
		GameEvents.Camera[CameraEventType.SpaceViewEnter] -= onInitTransitionComplete;
		GameEvents.Camera[CameraEventType.PlanetViewEnter] -= onInitTransitionComplete;

		messageUIController.ShouldPendMessages = false;

        if (cameraPlanetView.IsActive)
        {
            cameraPlanetView.setScale(settingsManager.getSettings().cameraZoom);
        }
    }

    private void OnCameraSpaceViewEnter()
    {
        SettingsModel model = settingsManager.getSettings();
        model.cameraState = SettingsModel.CameraState.Space;
        settingsManager.saveSettings(model);        
    }

    /// <summary>
    /// Each Moved event stores the planet view's current scale as cameraZoom, which
    /// onInitTransitionComplete applies again on the next start.
    /// </summary>
    private void OnCameraZoomed()
    {
        SettingsModel model = settingsManager.getSettings();
        model.cameraZoom = cameraPlanetView.getScale();
        settingsManager.saveSettings(model);
    }

    private void OnCameraPlanetViewEnter()
    {
        SettingsModel model = settingsManager.getSettings();
        model.cameraState = SettingsModel.CameraState.Planet;
        settingsManager.saveSettings(model);
    }

    /// <summary>
    /// Sets the animator trigger and queues a field-of-view sync for the next frame.
    /// </summary>
    public void forcePlanetView()
    {
        cameraAnimator.SetTrigger(CameraAnimatorParams.ForceToPlanetViewParam);
        lateSyncArrangementCameraParams();
    }

    public void forceSpaceView()
    {
        cameraAnimator.SetTrigger(CameraAnimatorParams.ForceToSpaceViewParam);
        lateSyncArrangementCameraParams();
    }

    private void lateSyncArrangementCameraParams()
    {
        StartCoroutine(lateSyncArrangementCameraParamsCor());
    }

    /// <summary>
    /// Waits one frame so the copied field of view reflects the animator's update after the trigger
    /// or move, not the value from before it.
    /// </summary>
    private IEnumerator lateSyncArrangementCameraParamsCor()
    {
        yield return null;
        syncArrangementCameraParams();
    }

    private void syncArrangementCameraParams()
    {
        arrangementCamera.fieldOfView = Camera.main.fieldOfView;
    }
}
