/*
 * One tile of the warehouse grid. Setting Resource shows the amount and loads the icon. A click
 * shows a hint for the resource kind. throwOut opens the throw-out dialog for this tile, and that
 * dialog reads the tile's Resource. The sprite loader, the dialog and the hint bank are looked up
 * lazily on first use.
 */
using UnityEngine;
using UnityEngine.UI;
using IoC;
using UnityEngine.EventSystems;
using Controllers;
using Lazy;
using Models;

namespace UIControllers {
    public class WarehouseItemUIController : LoggableBehaviour,IPointerClickHandler {

        IResource resource;
        public Text Amount;
        public Image Icon;
        /// <summary>
        /// Each LazyDependency resolves on its first Force, not when the tile is created.
        /// </summary>
        private LazyDependency<SpritesLoader> _spritesLoader = new LazyDependency<SpritesLoader>();
        protected SpritesLoader spritesLoader { get { return _spritesLoader.Force; } }
        private LazyDependency<WarehouseThrowOutUIController> _warehouseThrowOutUIController = new LazyDependency<WarehouseThrowOutUIController>();
        protected WarehouseThrowOutUIController warehouseThrowOutUIController { get { return _warehouseThrowOutUIController.Force; } }
        private LazyDependency<HintsBank> _hintsBank = new LazyDependency<HintsBank>();
        protected HintsBank hintsBank { get { return _hintsBank.Force; } }
        public IResource Resource {
            get {
               return resource;
            }
            set {
                resource = value;
                // Resource must not be null, because its amount and kind are read right away.
                Amount.text = resource.Amount.ToString();
                spritesLoader.LoadSpriteToImageAsync(resource.Kind, Icon, true);
            }
        }

        public void throwOut() {
            // Passes the tile itself; the dialog refuses any resource that is not sellable.
            warehouseThrowOutUIController.display(this);
        }

        public void showHint() {
            var key = resource.Kind;
            // The kind with _desc appended becomes the description text, and the kind itself is
            // passed as the hint key.
            hintsBank.CommonHintA.Description.text = key + "_desc";
            hintsBank.CommonHintA.show(Icon.rectTransform, key, localize : true, hintKind : SpeechBalloonHintKind.Default);
        }

        public void OnPointerClick(PointerEventData eventData) {
            showHint();
        }
    }
}
