/*
 * One pooled falling-resource icon. init stores the source object, starting position, resource and
 * offset, loads the resource sprite and starts a left or right fall animation. A tap turns off
 * raycast blocking on the heap's canvas group and fires the Tap trigger. Animator state behaviours
 * later call destroy() to return the icon to the heap's pool and emitInFlyingHeap() to pass the
 * resource on to ResourceHeapsController. All dependencies are resolved lazily on first use.
 */
using Controllers;
using Models;
using UnityEngine;
using UnityEngine.UI;
using IoC;
using Lazy;
using Utils;

namespace UIControllers.FallingResourceHeap {
    public class FallingResourceHeapItemUIController : MonoBehaviour {
        public Animator animator;
        public RectTransform container;
        public Image icon;
        Lazy.LazyDependency<SpritesLoader> _spritesLoader = new Lazy.LazyDependency<SpritesLoader>(false);
        protected SpritesLoader spritesLoader {
            get { return _spritesLoader.Force; }
        }
        Lazy.LazyDependency<FallingResourceHeapUIController> _fallingResourceHeapUIController = new Lazy.LazyDependency<FallingResourceHeapUIController>(false);
        protected FallingResourceHeapUIController fallingResourceHeapUIController {
            get { return _fallingResourceHeapUIController.Force; }
        }
        Lazy.LazyDependency<ResourceHeapsController> _resourceHeapsController = new Lazy.LazyDependency<ResourceHeapsController>(false);
        protected ResourceHeapsController resourceHeapsController {
            get { return _resourceHeapsController.Force; }
        }
        Lazy.LazyDependency<UserController> _userController = new Lazy.LazyDependency<UserController>(true);
        protected UserController userController {
            get { return _userController.Force; }
        }
        IAbstractObjectController objectController;
        Vector3 itemWorldPos;
        IResource resource;
        Vector3 offset;

        /// <summary>
        /// These hashes are public so the heap controller can fire Destroy on every live item.
        /// </summary>
        public static int FallLeftParam;
        public static int FallRightParam;
        public static int DestroyParam;
        public static int TapParam;

        static FallingResourceHeapItemUIController () {
            FallLeftParam = Animator.StringToHash("Fall Left");
            FallRightParam = Animator.StringToHash("Fall Right");
            DestroyParam = Animator.StringToHash("Destroy");
            TapParam = Animator.StringToHash("Tap");
        }

        /// <summary>
        /// objectController and itemWorldPos are kept so emission can fall back to the stored
        /// position if the object is destroyed before the item finishes.
        /// </summary>
        public void init (IAbstractObjectController objectController, Vector3 itemWorldPos, IResource resource, Vector3 offset, bool fallRight) {
            this.objectController = objectController;
            this.itemWorldPos = itemWorldPos;
            this.resource = resource;
            this.offset = offset;
            // The sprite loads asynchronously, so the fall animation starts without waiting for
            // the icon.
            spritesLoader.LoadSpriteToImageAsync(resource.Kind, icon, true);
            animator.SetTrigger(fallRight ? FallRightParam : FallLeftParam);
        }

        public void onClick () {
            // Once tapped, the whole heap canvas group stops blocking raycasts until onPointerExit
            // turns it back on.
            fallingResourceHeapUIController.canvasGroup.blocksRaycasts = false;
            animator.SetTrigger(TapParam);
        }

        public void onPointerExit () {
            // Blocking is restored only when a tap turned it off.
            if (!fallingResourceHeapUIController.canvasGroup.blocksRaycasts) {
                fallingResourceHeapUIController.canvasGroup.blocksRaycasts = true;
            }
        }

        public void destroy () {
            // Returns the item to the heap's pool instead of destroying it.
            fallingResourceHeapUIController.itemsPool.Release(this);
        }

        public void emitInFlyingHeap () {
            // How far the animated container has moved from the item root. A container animated 30
            // units up adds (0, 30, 0) to the emission point.
            Vector3 dislocation = container.position - transform.position;
            // While the object is alive the resource goes to that object, using the stored offset.
            // Otherwise it goes to the starting position recorded at init.
            if (!objectController.IsDestroyed) {
                resourceHeapsController.emit(objectController, new ResourceHeapIncomeItem(resource, offset + dislocation));
            } else {
                resourceHeapsController.emit(itemWorldPos + dislocation, resource);
            }
        }
    }
}
