/*
 * Blocks UI input by turning off raycasts on the locker's own CanvasGroup, in one of two modes. A
 * local lock, made through Lock(Component), keeps one target clickable: the target gets a group
 * that ignores parent groups and blocks raycasts, and any group it already had is snapshotted in
 * CanvasGroupSettings. A global lock instead finds every scene group that ignores its parents,
 * switches that off and remembers those groups. Unlock undoes whichever mode the state field
 * records, so each locking call unlocks first.
 */
using UnityEngine;
using IoC;
using Controllers;

namespace UIControllers {
    /// <summary>
    /// A snapshot of one group's blocksRaycasts and ignoreParentGroups, taken at construction.
    /// apply writes those values onto any group, and restore writes them back onto the captured
    /// group.
    /// </summary>
    class CanvasGroupSettings {
        /* Class represent CanvasGroup restore feature */
        private bool blockRaycasts;
        private bool ignoreParentGroups;
        private CanvasGroup canvasGroup;
        
        public CanvasGroupSettings(CanvasGroup canvasGroup) {
            this.blockRaycasts = canvasGroup.blocksRaycasts;
            this.ignoreParentGroups = canvasGroup.ignoreParentGroups;
            this.canvasGroup = canvasGroup;
        }

        public void apply(CanvasGroup canvasGroup) {
           canvasGroup.blocksRaycasts = blockRaycasts;
           canvasGroup.ignoreParentGroups = ignoreParentGroups;
        }

        public void restore() {
            apply(canvasGroup);
        }
    }

    public class UILockerException : System.Exception {
        public UILockerException(string message) : base (message) {
        }
    }
    
    public class UILockerController : DependentBehaviour {

        /// <summary>
        /// Unlocked, Locked or GlobalLocked; this value decides which cleanup Unlock performs.
        /// </summary>
        private LockerState state;
        /// <summary>
        /// The groups whose ignoreParentGroups GlobalLock switched off, kept so Unlock can set it
        /// back to true.
        /// </summary>
        private CanvasGroup[] parentIgnorerCanvasGroups;
        private CanvasGroup selfCanvasGroup;
        /// <summary>
        /// The target of the current local lock; Unlock clears it, so it is non-null only while a
        /// local lock is in place.
        /// </summary>
        private CanvasGroup lockOnCanvasGroup;
        /// <summary>
        /// A snapshot of the target's own group when it already had one; null means Lock added the
        /// group and Unlock must destroy it.
        /// </summary>
        private CanvasGroupSettings lockOnCanvasGroupSettings;
        public Events.EventGroup<UILockerEventType, Events.Event> Events;

	    protected override void Awake() {
		    base.Awake();
		    IoCContainer.RegisterInstance(this);
            Events = new Events.EventGroup<UILockerEventType, Events.Event>();
            // Lock and unlock write this group's blocksRaycasts, so they assume a CanvasGroup
            // exists on this object.
            selfCanvasGroup = GetComponent<CanvasGroup>();
            state = LockerState.Unlocked;
	    }

        public void Lock(Component lockOnComponent) {
            // Locking again on the object that is already locked on returns early, instead of
            // restoring its group and setting it up again.
            if (lockOnCanvasGroup != null && lockOnCanvasGroup.gameObject == lockOnComponent.gameObject) {
                return;
            }
            // Lock() clears any previous lock first, restoring or removing the old target's group
            // before the new target is recorded.
            Lock();
            this.lockOnCanvasGroup = lockOnComponent.gameObject.GetComponent<CanvasGroup>();
            // The snapshot is taken before the target's values are overwritten, so that Unlock can
            // restore them.
            this.lockOnCanvasGroupSettings = this.lockOnCanvasGroup != null ?
                new CanvasGroupSettings(lockOnCanvasGroup) : null;
            if (lockOnCanvasGroup == null) {
                // A target without a group gets one added here; its null snapshot tells Unlock to
                // destroy it later.
                lockOnCanvasGroup = lockOnComponent.gameObject.AddComponent<CanvasGroup>();
            }
            // ignoreParentGroups keeps the target from inheriting the locker's disabled raycasts,
            // and blocksRaycasts lets the target receive taps.
            lockOnCanvasGroup.ignoreParentGroups = true;
            lockOnCanvasGroup.blocksRaycasts = true;
        }

        private void internalLock(bool global) {
            // With blocksRaycasts off, the child elements of this group stop receiving raycasts
            // too, unless their own group ignores parent groups.
            this.selfCanvasGroup.blocksRaycasts = false;
            this.state = global ? LockerState.GlobalLocked : LockerState.Locked;
        }

        private void internalUnlock() {
            selfCanvasGroup.blocksRaycasts = true;
            this.state = LockerState.Unlocked;
        }

        public void Lock() {
            Unlock();
            internalLock(global : false);
        }

        /// <summary>
        /// Restores according to the current state, then re-enables raycasts on this group and
        /// marks it Unlocked; from Unlocked it does only the latter.
        /// </summary>
        public void Unlock() {
            switch (this.state) {
                case LockerState.Locked:
                    if (lockOnCanvasGroup != null) {
                        if (lockOnCanvasGroupSettings != null) {
                            lockOnCanvasGroupSettings.apply(lockOnCanvasGroup);
                            lockOnCanvasGroup = null;
                        } else {
                            Destroy(lockOnCanvasGroup);
                            lockOnCanvasGroup = null;
                        }
                    }
                    break;
                case LockerState.GlobalLocked:
                    // Entries are checked for null because a recorded group can be destroyed while
                    // the global lock holds.
                    for (int i = 0; i < parentIgnorerCanvasGroups.Length; ++i) {
                        if (parentIgnorerCanvasGroups[i] != null) {
                            parentIgnorerCanvasGroups[i].ignoreParentGroups = true;
                        }
                    }
                    internalUnlock();
                    break;
            }
            internalUnlock();
        }

        public void GlobalLock() {
            // A local lock is released first so its target does not stay clickable during a global
            // lock. An earlier global lock is released too, so its recorded groups are restored
            // first.
            if (this.state != LockerState.Unlocked) {
                Unlock();
            }
            // A group that ignores parent groups would not inherit the disabled raycasts. Every
            // such group found is therefore switched to follow its parents and recorded for
            // Unlock. FindObjectsOfType covers active objects only.
            parentIgnorerCanvasGroups = System.Array.FindAll(FindObjectsOfType<CanvasGroup>(),
              (CanvasGroup testedCanvasGroup) =>
              {
                  return testedCanvasGroup.ignoreParentGroups == true;
              }
          );
            for (int i = 0; i < parentIgnorerCanvasGroups.Length; ++i) {
                parentIgnorerCanvasGroups[i].ignoreParentGroups = false;
            }
            internalLock(global : true);
        }

        /// <summary>
        /// Events is created in Awake; this call raises LockedTap for whoever subscribed.
        /// </summary>
        public void lockedTap() {
            Events[UILockerEventType.LockedTap].fire();
        }

        /// <summary>
        /// True in both the Locked and the GlobalLocked state.
        /// </summary>
        public bool locked {
            get {
                return !(state == LockerState.Unlocked);
            }
        }
   }
}
