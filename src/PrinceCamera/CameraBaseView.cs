/*
 * Base for camera view behaviours. Awake gathers every Location-tagged object and the main
 * camera's Animator for subclasses, which implement OnEnter and OnExit. It also offers location
 * lookup through WorldController, a helper that fires the Moved event, and an IsActive check.
 */
using UnityEngine;
using Controllers;
using Events;
using Lazy;

namespace PrinceCamera
{
    public abstract class CameraBaseView : DependentBehaviour
    {
		private LazyDependency<WorldController> _worldController = new LazyDependency<WorldController>(false);
		private LazyDependency<ISettingsManager> _settingsManager = new LazyDependency<ISettingsManager>(false);

        protected GameObject[] locations;

        protected Animator cameraAnimator;

		protected WorldController worldController {
			get {
				return _worldController.Force;
			}
		}

		protected ISettingsManager settingsManager {
			get {
				return _settingsManager.Force;
			}
		}

        protected override void Awake()
        {
            base.Awake();
            locations = GameObject.FindGameObjectsWithTag("Location");
            cameraAnimator = Camera.main.GetComponent<Animator>();
        }

        public abstract void OnEnter();

        public abstract void OnExit();

		public Transform findNearestLocation(bool exceptCurrent = false)
		{
			// Uses index 1 when skipping the current location and index 0 otherwise, so
			// exceptCurrent needs at least two RealLocations.
			return exceptCurrent ? worldController.RealLocations[1].transform : worldController.RealLocations[0].transform; 
		}

		public Transform CurrenLocation
		{
			get;
			protected set;
		}

        protected virtual  void fireCameraMovedEvent() {
			// CameraManager listens to this event to save the zoom and resync its arrangement
			// camera.
			GameEvents.Camera [CameraEventType.Moved].fire ();
        }

        public bool IsActive
        {
            get
            {
                // GetComponentInChildren searches this object and its children but returns a
                // Camera only from an active GameObject.
                Camera cam = GetComponentInChildren<Camera>();

                return cam ? true : false;
            }
        }
    }
}
