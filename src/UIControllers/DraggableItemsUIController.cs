/*
 * Drives a circle of draggable item UIs around an object. show() aligns the panel, pushes a
 * gesture delegate, deflates every item and then inflates the children one by one on a repeating
 * timer. hide() reverses the gesture push and stops the timer. show and hide must stay paired,
 * because hide pops whatever delegate is on top of the gestures bank. AnimationSpeed sets both the
 * panel's Animation states and each item's speed, and it also shortens the inflate interval.
 */
using System;
using Controllers;
using UIComponents;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityDI;
using Utils;

namespace UIControllers {

    public class DraggableItemsUIController<TController> : EmbracingUIController<TController>, IDraggableItemsUIController
        where TController : class, IAbstractObjectController {
        Animation animation;
        EventTrigger eventTrigger;
        public RectTransform Items;
        /// <summary>
        /// Index of the last inflated child. It is -1 before the first one, so the pre-increment in
        /// activateNextItem starts at child 0.
        /// </summary>
        int lastActivatedItemIndex = -1;
        [Dependency]
        public GesturesBankController GesturesBank { protected get; set; }
        public float ItemInflatingRate = 0.2f;
        public float AnimationSpeed = 2;

        protected override void Awake () {
            base.Awake();
            eventTrigger = GetComponentInChildren<EventTrigger>();
            animation = GetComponent<Animation>();
            // OnValidate only runs in the editor when inspector values change, so calling it here
            // applies AnimationSpeed at runtime as well.
            OnValidate();
            // The panel starts inactive and appears only through show().
            gameObject.SetActive(false);
        }

        public override void show (IWithUIStack objectController) {
            base.show(objectController);
            buildUp.force();
            GesturesBank.pushDelegate(DraggableItemsGesturesDelegate.Instance);
            if (eventTrigger != null) {
                eventTrigger.enabled = true;
            }
            // Every item is reset to deflated before inflation starts, so a panel shown a second
            // time replays the whole sequence.
            Array.ForEach(Items.GetComponentsInChildren<DraggableItemUIController>(), delegate (DraggableItemUIController item) {
                item.AnimationSpeed = AnimationSpeed;
                item.blowDown();
            });
            lastActivatedItemIndex = -1;
            // Interval is ItemInflatingRate / AnimationSpeed, for example 0.2 / 2 = 0.1 s between
            // items. A zero AnimationSpeed would make the interval infinite.
            this.InvokeRepeatingUnique("activateNextItem", 0, ItemInflatingRate / AnimationSpeed);
        }

        public override void hide () {
            base.hide();
            if (eventTrigger != null) {
                eventTrigger.enabled = false;
            }
            GesturesBank.popDelegate();
            CancelInvoke("activateNextItem");
        }

        public void activateNextItem () {
            // With 3 children, the calls inflate indices 0, 1 and 2. The fourth call reaches 3 ==
            // childCount and stops the repeat.
            if (++lastActivatedItemIndex == Items.transform.childCount) {
                CancelInvoke("activateNextItem");
                return;
            }
            DraggableItemUIController item = Items.transform.GetChild(lastActivatedItemIndex).GetComponent<DraggableItemUIController>();
            RectTransform itemTransform = item.transform as RectTransform;
            // Hints appear only when there are fewer than 4 items in total.
            item.Hint.Visible = Items.transform.childCount < 4;
            // Atan2 gives the item's angle around the container origin, and subtracting PI points
            // the hint back toward the center. An item at (100, 0) gets 0 − π, which is −180°.
            item.Hint.Rotation = (Mathf.Atan2(itemTransform.anchoredPosition.y, itemTransform.anchoredPosition.x) - Mathf.PI) * Mathf.Rad2Deg;
            item.inflate();
        }

        void OnValidate () {
            if (animation != null) {
                foreach (AnimationState state in animation) {
                    state.speed = AnimationSpeed;
                }
            }
        }
    }
}
