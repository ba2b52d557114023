/*
 * Moves the prince between grid positions along a spherical arc, with the Animator and the prince
 * state behaviours driving each stage. Assigning Requester stores the requester and works out the
 * target world position and flight time, then sets the Flight trigger, or reports arrival at once
 * if the prince is already there. Entering the Flight or Fall animator state calls
 * preflightComplete or prefallComplete, which switch to Moving. Update then interpolates until
 * progress reaches 1, places the prince and notifies the requester and the Arrived event. Entering
 * the stand state starts an inactivity timer that may pick a visible object and make it the next
 * requester.
 */
using System;
using UnityEngine;
using Time = UnityEngine.Time;
using System.Collections.Generic;
using System.Collections;
using IoC;
using Events;
using Models;

namespace Controllers
{
    public class PrinceController : CharacterController
    {
        /// <summary>
        /// Parameter hashes are computed once so the SetTrigger, SetInteger and Play calls can skip
        /// string lookups.
        /// </summary>
        public static int IdleVariantParam = Animator.StringToHash("Idle Variant");
        public static int IdleParam = Animator.StringToHash("Idle");
        public static int FlightParam = Animator.StringToHash("Flight");
        public static int PostflightParam = Animator.StringToHash("Postflight");
        public static int FallParam = Animator.StringToHash("Fall");
        public static int PostfallParam = Animator.StringToHash("Postfall");
        public static int ResetParam = Animator.StringToHash("Reset");

        /// <summary>
        /// State name hashes are compared with shortNameHash in postflight and postfall. They are
        /// kept apart from the parameter hashes even where the strings match.
        /// </summary>
        public static int FlightState = Animator.StringToHash("Flight");
        public static int FallState = Animator.StringToHash("Fall");
        public static int FallAnimSpeedParam = Animator.StringToHash("FallAnimSpeed");

        public enum State { Standing, Moving }

        private State state;

        private float flyingStartTime;
        private float flyTime;
		/// <summary>
		/// Non-null while a flight is pending or under way. preflightComplete and prefallComplete
		/// start moving only when it is set, and Update reads .Value in Moving, so Moving needs it
		/// set.
		/// </summary>
		private Vector3? sourceWorldPosition;
		private Vector3 targetWorldPosition;
        private Position targetPosition;
        private IPrinceRequester requester;

        private Animator animator;

		public ParticleSystem[] CollapseToCometParticles;
		public ParticleSystem[] ExpandFromCometPartices;
        public ParticleSystem[] CometParticles;
        public TrailRenderer CometTrail;

        /// <summary>
        /// Handle to the running inactivity timer, kept so that activity and inactivity can stop
        /// it.
        /// </summary>
        private Coroutine inactivityCoroutine;
        public float InactivifyTimeout;

        public float Speed;
        public Transform YAxisRotator;

        /// <summary>
        /// postflight, postfall and fullReset put this back to Default, so custom settings last for
        /// a single flight.
        /// </summary>
        public PrinceSettings PrinceSettings { private get; set; }

        protected override void Awake()
        {
            base.Awake();
            IoCContainer.RegisterInstance(this);
            // The animator must be found before reset() on the next line, because reset sets a
            // trigger on it.
            animator = GetComponentInChildren<Animator>();
            reset();
            this.Loggable = false;
            PrinceSettings = PrinceSettings.Default;
        }

        protected void Update()
        {
            switch (state)
            {
                case State.Moving:
                    // Fraction of flyTime elapsed, clamped to 0..1. With flyTime 2 s, one second
                    // after the start gives 0.5.
                    var progress = Mathf.Clamp01((Time.time - flyingStartTime) / flyTime);
                    transform.position = Vector3.Slerp(sourceWorldPosition.Value,
                        targetWorldPosition,
                        progress);
                    // Exact equality holds because Clamp01 returns exactly 1 once the elapsed time
                    // reaches flyTime.
                    if (progress == 1f)
                    {
                        // Clearing the source first means a later preflightComplete or
                        // prefallComplete cannot restart movement.
                        sourceWorldPosition = null;
                        this.place(targetPosition);
                        this.arrived();
                    }

                    break;
            }
        }

        /// <summary>
        /// Ends a flight in Standing state, tells the requester first and then fires the global
        /// Arrived event.
        /// </summary>
        private void arrived()
        {
            state = State.Standing;
            requester.OnPrinceArrived();
            GameEvents.Prince[PrinceEventType.Arrived].fire();
        }

        /// <summary>
        /// Called when the animator enters the Flight state. Timing starts here and not at request
        /// time, so the Update interpolation begins only once the preflight animation has finished.
        /// </summary>
        public void preflightComplete()
        {
            if (sourceWorldPosition != null)
            {
                state = PrinceController.State.Moving;
                flyingStartTime = Time.time;
            }
        }

        /// <summary>
        /// Does the same as preflightComplete, but is reached by entering the Fall state.
        /// </summary>
        public void prefallComplete()
        {
            if (sourceWorldPosition != null)
            {
                state = PrinceController.State.Moving;
                flyingStartTime = Time.time;
            }
        }

        public void flight()
        {
            animator.SetTrigger(FlightParam);
        }

        public void fall()
        {
            // Jumps straight into the Fall state at 35% of its normalized time. Layer -1 lets the
            // Animator find the layer that holds the state.
            animator.Play(FallState, -1, 0.35f);
        }

        private void flyToCurrentRequester()
        {
            // The equality test compares the current grid position with the requested one.
            targetPosition = requester.ArrivePosition;
			// object.Equals also copes with a null current position, which fullReset leaves
			// behind.
			if (object.Equals(position, targetPosition))
			{
				arrived();
			}
			else
			{
                // The target is the grid cell's local position moved into world space by the
                // owning location's transform.
                var locationController = worldController.getLocation(targetPosition.Location);
                sourceWorldPosition = transform.position;
                targetWorldPosition = locationController.transform
                   .TransformPoint(grid[targetPosition.X, targetPosition.Y].Position);

                // The angle between the two positions, taken as vectors from the world origin,
                // matches the Slerp arc used in Update. For example, 90 degrees at Speed 45 and
                // SpeedFactor 1 gives a flight of 2 s.
                flyTime = Mathf.Abs(Vector3.Angle(transform.position, targetWorldPosition)) / Speed / PrinceSettings.SpeedFactor;
                // Only sets the trigger. Movement waits until the animator enters Flight and calls
                // preflightComplete.
                flight();
			}
        }

        public void postflight()
        {
            // Acts only while layer 0 is in the Flight state. Otherwise no trigger is set and
            // state and settings stay as they are.
            if (animator.GetCurrentAnimatorStateInfo(0).shortNameHash == FlightState)
            {
                animator.SetTrigger(PostflightParam);
                state = State.Standing;
                PrinceSettings = PrinceSettings.Default;
            }
        }

        public void postfall()
        {
            if (animator.GetCurrentAnimatorStateInfo(0).shortNameHash == FallState)
            {
                animator.SetTrigger(PostfallParam);
                state = State.Standing;
                PrinceSettings = PrinceSettings.Default;
            }
        }

        public void idle()
        {
            animator.SetTrigger(IdleParam);
        }

        /// <summary>
        /// The checks run in order and the first cast that succeeds decides the result. True comes
        /// only for ripe seedbeds, finished crafters, full animals and rewarded buildings. Bridges
        /// and all other objects return false.
        /// </summary>
        public bool isObjectSuitableForDrawingAttention(IAbstractObjectController objectController)
        {
            var seedbedController = objectController as SeedbedController;
            if (seedbedController != null)
            {
                return
                    seedbedController.Model.State == Models.SeedbedState.Ripe ||
                    seedbedController.Model.State == Models.SeedbedState.Ripe;
            }

            var crafter = objectController as CrafterController;
            if (crafter != null)
            {
                return
                    crafter.Model.State == Models.BuildingState.CraftFinished;
            }

            var animalController = objectController as AnimalController;
            if (animalController != null)
            {
                return
                    animalController.Model.State == Models.AnimalState.Full ||
                    animalController.Model.State == Models.AnimalState.Full;
            }

            var bridgeController = objectController as BridgeController;
            if (bridgeController != null)
            {
                return false;
            }

            var buildingController = objectController as BuildingController;
            if (buildingController != null)
            {
                return buildingController.Model.State == BuildingState.Rewarded;
            }

            return false;
        }

        private IEnumerator InactivityCoroutine()
        {
            Log("InactivityCoroutine");
            // Runs after InactivifyTimeout seconds of standing, unless activity or another
            // inactivity call stops it first.
            yield return new WaitForSeconds(InactivifyTimeout);

            Log("InactivityCoroutine continue...");
            var suitableObjects = worldController.VisibleObjects.FindAll(isObjectSuitableForDrawingAttention);
            if (suitableObjects.Count > 0)
            {
                for (var i = 0; i < suitableObjects.Count; ++i)
                {
                    LogFormat("suitableObjects {0}", suitableObjects[i], Color.cyan);
                }
                // Objects that belong to the current requester are filtered out so the prince
                // moves somewhere new. The whole list is the fallback when nothing else qualifies.
                var suitableObjectsWithDifferentPosition = (Requester == null) ? suitableObjects : suitableObjects.FindAll(
                    objectController => !Requester.BelondsToObject(objectController));
                IAbstractObjectController suitableObject;
                if (suitableObjectsWithDifferentPosition.Count > 0)
                {
                    for (var i = 0; i < suitableObjectsWithDifferentPosition.Count; ++i)
                    {
                        LogFormat("suitableObjectsWithDifferentPosition {0}", suitableObjectsWithDifferentPosition[i], Color.magenta);
                    }
                    // Random.Range with int bounds excludes the upper bound, so every index in the
                    // list can be picked.
                    suitableObject = suitableObjectsWithDifferentPosition[UnityEngine.Random.Range(0, suitableObjectsWithDifferentPosition.Count)];
                }
                else
                {
                    suitableObject = suitableObjects[UnityEngine.Random.Range(0, suitableObjects.Count)];
                }

                Log("suitableObject " + suitableObject + " " + state, Color.green);
                // Assigning Requester starts the flight at once through the setter.
                Requester = new InactivityPrinceRequester(suitableObject);
            }
            else
            {
                Log("no suitable objects", Color.red);
                // With nothing worth attention the prince plays an idle animation instead.
                GetComponentInChildren<Animator>().SetTrigger(IdleParam);
            }
        }

        public void activity()
        {
            if (inactivityCoroutine != null)
            {
                StopCoroutine(inactivityCoroutine);
            }
        }

        /// <summary>
        /// Any earlier timer is stopped first, so repeated stand-state entries keep only one
        /// pending timer.
        /// </summary>
        public void inactivity()
        {
            if (inactivityCoroutine != null)
            {
                StopCoroutine(inactivityCoroutine);
            }

            inactivityCoroutine = StartCoroutine(InactivityCoroutine());
        }

        public IPrinceRequester Requester
        {
            get
            {
                return requester;
            }
            set
            {
                this.Log("setting prince requester to " + value, Color.yellow);
                requester = value;
                
                if (requester != null)
                {
                    // Clears a pending Idle trigger so it cannot pull the animator out of the
                    // flight that follows.
                    animator.ResetTrigger(IdleParam);

                    // A null value only clears the requester without flying. fullReset relies on
                    // this.
                    flyToCurrentRequester();
                }
            }
        }

        protected override Color DefaultLogColor
        {
            get { return Color.yellow; }
        }

        public void playPreflightParticles()
        {
            for(var i = 0; i < CollapseToCometParticles.Length; ++i)
            {
                // Simulate with restart true resets the system and advances it a tiny step before
                // Play. Passing false to both calls leaves child systems alone.
                CollapseToCometParticles[i].Simulate(0.0005f, false, true);
                CollapseToCometParticles[i].Play(false);
            }
        }

        public void stopPreflightParticles()
        {
            for (var i = 0; i < CollapseToCometParticles.Length; ++i)
            {
                CollapseToCometParticles[i].Stop(false);
            }
        }

        public void playCometParticles()
        {
            // The trail shows only when the current settings ask for it.
            CometTrail.enabled = PrinceSettings.WithTrail;
            for (var i = 0; i < CometParticles.Length; ++i)
            {
                // Systems that are already playing are skipped, so repeated calls do not restart
                // them.
                if (!CometParticles[i].isPlaying)
                {
                    CometParticles[i].Simulate(0.0005f, false, true);
                    CometParticles[i].Play(false);
                }
            }
        }

        public void stopCometParticles()
        {
            CometTrail.enabled = false;
            for (var i = 0; i < CometParticles.Length; ++i)
            {
                CometParticles[i].Stop(false);
            }
        }

        public void playPostflightParticles()
        {
            for (var i = 0; i < ExpandFromCometPartices.Length; ++i)
            {
                ExpandFromCometPartices[i].Simulate(0.0005f, false, true);
                ExpandFromCometPartices[i].Play(false);
            }
        }

        public void stopPostflightParticles()
        {
            for (var i = 0; i < ExpandFromCometPartices.Length; ++i)
            {
                ExpandFromCometPartices[i].Stop(false);
            }
        }

        public void reset()
        {
            animator.SetTrigger(ResetParam);
        }

        /// <summary>
        /// Arrival callback given to PositionPrinceRequester for ordinary flights.
        /// </summary>
        private void onPrinceArrivedAfterFly()
        {
            postflight();
            idle();
        }

        private void onPrinceArrivedAfterFall()
        {
            postfall();
            idle();
        }

        public void FlyToPosition(Position position)
        {
            FlyToPosition(position, onPrinceArrivedAfterFly);
        }

        /// <summary>
        /// A new position request is refused while an earlier position request is still travelling.
        /// Requesters of any other kind, such as inactivity ones, are replaced.
        /// </summary>
        private void FlyToPosition(Position position, Action onPrinceArrived)
        {
            if (Requester != null && Requester is PositionPrinceRequester)
            {
                var requester = (PositionPrinceRequester) Requester;
                if (!requester.PrinceArrived)
                {
                    return;
                }
            }

            Requester = new PositionPrinceRequester(position, onPrinceArrived);
        }

        public void FallToPosition(Position position)
        {
            var previousRequester = Requester;
            FlyToPosition(position, onPrinceArrivedAfterFall);
            // An unchanged requester means the request was refused, so the fall is skipped.
            if (Requester == previousRequester)
            {
                return;
            }
            // The Flight trigger that the setter has just set is cleared, and the Fall state is
            // played directly instead.
            animator.ResetTrigger(FlightParam);
            fall();
        }

        public void disable()
        {
            gameObject.SetActive(false);
        }

        public void enable()
        {
            gameObject.SetActive(true);
        }

        private List<KeyValuePair<Renderer, bool>> rendererEnabledPairs;
        /// <summary>
        /// Each call replaces the snapshot, so restoreRenderersEnabled returns renderers to the
        /// states seen by the latest call.
        /// </summary>
        public void setRenderersEnabled(bool value)
        {
            var renderers = GetComponentsInChildren<Renderer>();
            rendererEnabledPairs = new List<KeyValuePair<Renderer, bool>>();
            foreach (var renderer in renderers)
            {
                rendererEnabledPairs.Add(new KeyValuePair<Renderer, bool>(renderer, renderer.enabled));
                renderer.enabled = value;
            }
        }

        public void restoreRenderersEnabled()
        {
            if (rendererEnabledPairs != null)
            {
                foreach (var pair in rendererEnabledPairs) {
                    var renderer = pair.Key;
                    // Renderers destroyed since the snapshot compare equal to null in Unity and
                    // are skipped.
                    if (renderer != null)
                    {
                        renderer.enabled = pair.Value;
                    }
                }
                // Dropping the snapshot makes further restore calls do nothing until
                // setRenderersEnabled runs again.
                rendererEnabledPairs = null;
            }
        }

        public void fullReset()
        {
            this.position = null;
            this.state = State.Standing;

            this.flyingStartTime = 0;
            this.flyTime = 0;
            this.sourceWorldPosition = null;
            this.targetWorldPosition = new Vector3();
            this.targetPosition = null;

            // Goes through the setter, which logs and starts no flight for null.
            this.Requester = null;
            PrinceSettings = PrinceSettings.Default;

            this.restoreRenderersEnabled();
            this.enable();
            this.reset();
        }
    }
}
