/*
 * A dialog for choosing how many units of a sellable warehouse resource to throw out. It must be
 * opened with a warehouse item. The amount starts at 1 and is clamped between 1 and the owned
 * amount. While an arrow is held, the amount changes in repeated steps, and the step grows
 * fivefold every two seconds. Confirming passes a clone of the resource with the chosen amount to
 * the world controller and closes the dialog.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using IoC;
using UIComponents;
using Lazy;
using Models;
using Controllers;

namespace UIControllers {

    public class WarehouseThrowOutUIControllerException : System.Exception {
        public WarehouseThrowOutUIControllerException(string message) : base(message) {
        }
    }

    public class WarehouseThrowOutUIController : DialogUIController {
        /// <summary>
        /// The chosen count, kept within 1..resource.Amount by the Amount setter.
        /// </summary>
        int amount;
        ISellableResource resource;
        WarehouseItemUIController item;
        /// <summary>
        /// The signed step used while a button is held: +1 or -1 at the start, then multiplied by 5
        /// every two seconds.
        /// </summary>
        int amountIncrement;
        public LocalizableText KindLabel;
        public Text AmountLabel;
        public ResourceRendererUIController SellPrice;
        public Image Icon;
        public float AnimationSpeed = 2.0f;
        [UnityDI.Dependency]
        public SpritesLoader SpriteLoader {
            private get;
            set;
        }
        [UnityDI.Dependency]
        public WorldController WorldController {
            private get;
            set;
        }
        protected override void Awake() {
		    base.Awake();
            IoCContainer.RegisterInstance(this);
            // Every clip of the legacy Animation runs at AnimationSpeed, which is twice the normal
            // speed by default.
            var anim = GetComponent<Animation>();
            foreach (AnimationState state in anim) {
		        state.speed = AnimationSpeed;
	        }
        }

        public override void display() {
            // The parameterless display is blocked, because the dialog needs an item to know what
            // it is selling.
            throw new WarehouseThrowOutUIControllerException("Use show(WarehouseItemUIController item) instead");
        }

        private void refresh() {
            AmountLabel.text = amount.ToString();
        }

        public void display(WarehouseItemUIController item) {
            resource = item.Resource as ISellableResource;
            // The check comes before base.display, so a non-sellable item never opens the dialog.
            if (resource == null) {
                throw new WarehouseThrowOutUIControllerException("Cannot display sell dialog for non-sellable resource");
            }
            base.display();
            this.item = item;
            SpriteLoader.LoadSpriteToImageAsync(resource.Kind, Icon, true);
            KindLabel.text = resource.Kind;
            amount = 1;
            refresh();
        }

        private int Amount {
            get {
                return amount;
            }
            set { 
                // Writing through the setter keeps every change in range: with 10 owned, 12
                // becomes 10 and 0 becomes 1.
                amount = Mathf.Clamp(value, 1, resource.Amount);
                refresh();
            }
        }
        
        /// <summary>
        /// Each run waits 0.1 s, applies one step, then starts a fresh copy of itself, which gives
        /// a repeating tick until it is stopped.
        /// </summary>
        private IEnumerator changeAmountCoroutine() {
            yield return new WaitForSeconds(0.1f);
            this.Amount += amountIncrement;
            StartCoroutine(changeAmountCoroutine());
        }

        /// <summary>
        /// Every 2 s the step grows fivefold, so a held button moves 1, then 5, then 25, then 125
        /// units per tick.
        /// </summary>
        private IEnumerator increaseAmountIncrementCoroutine() {
            yield return new WaitForSeconds(2);
            amountIncrement *= 5;
            StartCoroutine(increaseAmountIncrementCoroutine());
        }

        /// <summary>
        /// Starts both chains; they keep running until the matching end call stops all coroutines.
        /// </summary>
        public void increaseAmountStart() {
            amountIncrement = 1;
            StartCoroutine(changeAmountCoroutine());
            StartCoroutine(increaseAmountIncrementCoroutine());
        }

        public void increaseAmountEnd() {
            // The release applies one more step, so a tap shorter than 0.1 s still changes the
            // count by exactly one.
            this.Amount++;
            StopAllCoroutines();
        }

        public void decreaseAmountStart() {
            amountIncrement = -1;
            StartCoroutine(changeAmountCoroutine());
            StartCoroutine(increaseAmountIncrementCoroutine());
        }

        public void decreaseAmountEnd() {
            this.Amount--;
            StopAllCoroutines();

        }

        public void throwOut() {
            // Only the chosen amount is cloned and passed on.
            WorldController.throwOutFromWarehouse(resource.clone(amount));
            hide();
        }
    }
}
