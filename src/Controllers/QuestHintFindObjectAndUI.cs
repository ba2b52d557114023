/*
 * Adds a UI stage after the object search. Once run has finished, subclasses subscribe to the
 * event that means the player is applying the hint, then to the event that means it was applied,
 * through four abstract hooks. When the camera finishes focusing, the Euler angles of its X-axis
 * rotator are recorded. If the player then turns the camera far enough, the Moved listener and
 * both hint subscriptions are removed and the hint is abandoned. applyHint and hintApplied advance
 * the stages, each removing the previous subscription.
 */
using Events;
using Models;
using UnityEngine;
using UnityDI;
using PrinceCamera;

namespace Controllers
{
    public abstract class QuestHintFindObjectAndUI<TController> : QuestHintFindObject<TController> where TController : IAbstractObjectController
    {
        /// <summary>
        /// Baseline rotation taken at the Focused moment, which onCameraMoved compares against.
        /// </summary>
        protected Vector3 rotationOnCameraFocused;

        public QuestHintFindObjectAndUI(QuestTargetModel questTargetModel) : base(questTargetModel)
        {
        }

        protected void subscribeCameraMoved()
        {
            GameEvents.Camera[CameraEventType.Moved] += onCameraMoved;
        }

        protected void unsubscribeCameraMoved()
        {
            GameEvents.Camera[CameraEventType.Moved] -= onCameraMoved;
        }

        public override void run()
        {
            base.run();
            // afterRun follows base.run, which may only have requested the focus; the Moved
            // subscription is added later, by the focus handler.
            afterRun();
        }

        protected virtual void afterRun()
        {
            subscribeApplyHint();
        }

        protected virtual void applyHint()
        {
            // The player has acted, so camera movement no longer cancels the hint.
            unsubscribeApplyHint();
            unsubscribeCameraMoved();
            subscribeHintApplied();
        }

        protected virtual void hintApplied()
        {
            unsubscribeHintApplied();
        }

        protected abstract void subscribeApplyHint();

        protected abstract void unsubscribeApplyHint();

        protected abstract void subscribeHintApplied();

        protected abstract void unsubscribeHintApplied();

        protected override void cameraFocusedHandler()
        {
            // The arrow is shown first. The baseline is taken only after focusing, so the focusing
            // motion itself never cancels the hint.
            base.cameraFocusedHandler();
            rotationOnCameraFocused = getCameraRotation();
            subscribeCameraMoved();
        }

        protected void onCameraMoved()
        {
            Vector3 currentRotation = getCameraRotation();

            if (rotationOnCameraFocused == currentRotation) return;

            // Squared distance between the Euler angles in degrees. A change of (0.3, 0.2, 0)
            // gives 0.13 and is ignored; a change of (0.4, 0, 0) gives 0.16 and cancels the hint.
            float distance = (rotationOnCameraFocused - currentRotation).sqrMagnitude;
            if (distance < 0.15f) return;

            // Cancels every stage, including hintApplied, whether or not it was ever subscribed.
            unsubscribeCameraMoved();
            unsubscribeApplyHint();
            unsubscribeHintApplied();
        }

        protected Vector3 getCameraRotation()
        {
            return CameraPlanetView.XAxisRotator.rotation.eulerAngles;
        }
    }
}
