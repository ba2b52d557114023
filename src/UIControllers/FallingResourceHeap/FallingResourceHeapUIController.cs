/*
 * Owns the pool of falling-resource icons and places them on screen. It registers itself in the
 * IoC container. emit takes a pooled item, puts it at the screen point of the bottom center of the
 * object's bounds mesh with a random offset, and starts its fall to a random side. Any camera move
 * fires Destroy on every active item, so icons never drift away from their object. reset() returns
 * all active items to the pool at once.
 */
using System;
using Controllers;
using IoC;
using Models;
using UnityEngine;
using Events;
using Utils;

namespace UIControllers.FallingResourceHeap {

    public class FallingResourceHeapUIController : MonoBehaviour {
        public Transform itemsContainer;
        public FallingResourceHeapItemUIController itemPrototype;
        public CanvasGroup canvasGroup;
        Camera mainCamera;
        public GameObjectsPool<FallingResourceHeapItemUIController> itemsPool { get; private set; }

        void Awake () {
            IoCContainer.RegisterInstance<FallingResourceHeapUIController>(this);
            // The pool is created in Awake, so itemsPool is null before Awake runs.
            itemsPool = new GameObjectsPool<FallingResourceHeapItemUIController>(itemPrototype);
            mainCamera = Camera.main;
        }

        void OnEnable () {
            // Subscribes only while enabled, so a disabled heap ignores camera moves.
            GameEvents.Camera[CameraEventType.Moved] += cameraMovedHandler;
        }
        void OnDisable () {
            GameEvents.Camera[CameraEventType.Moved] -= cameraMovedHandler;
        }

        void cameraMovedHandler () {
            if (itemsContainer.childCount > 0) {
                // Passing false skips inactive children, so items already released to the pool are
                // not triggered again.
                FallingResourceHeapItemUIController[] controllers = itemsContainer.GetComponentsInChildren<FallingResourceHeapItemUIController>(false);
                foreach (FallingResourceHeapItemUIController controller in controllers) {
                    controller.animator.SetTrigger(FallingResourceHeapItemUIController.DestroyParam);
                }
            }
        }

        /// <summary>
        /// Smallest axis-aligned rect containing four corner points. Corners (0,0), (10,0), (10,5)
        /// and (0,5) give xMin 0, yMin 0, xMax 10, yMax 5.
        /// </summary>
        Rect rectOfCorners (Vector3[] corners) {
            return Rect.MinMaxRect(Mathf.Min(corners[0].x, corners[1].x, corners[2].x, corners[3].x),
                Mathf.Min(corners[0].y, corners[1].y, corners[2].y, corners[3].y),
                Mathf.Max(corners[0].x, corners[1].x, corners[2].x, corners[3].x),
                Mathf.Max(corners[0].y, corners[1].y, corners[2].y, corners[3].y));
        }

        public void emit (IAbstractObjectController objectController, IResource resource) {
            // The object needs a child tagged "Object Bounds" with at least one MeshFilter beneath
            // it. Indexing [0] throws when there is none.
            Transform bounds = objectController.transform.findFirstChildWithTag("Object Bounds", true);
            MeshFilter filter = bounds.GetComponentsInChildren<MeshFilter>(true)[0];
            Bounds boundsTable = filter.mesh.bounds;
            FallingResourceHeapItemUIController controller = itemsPool.Get();
            RectTransform itemRectTransform = controller.transform as RectTransform;
            // Passing false keeps the prototype's local layout instead of preserving its world
            // position.
            itemRectTransform.SetParent(itemsContainer, false);
            bool fallRight = UnityEngine.Random.Range(0f, 1f) >= 0.5f;
            // The offset goes opposite to the fall side. Falling right picks ax in [-1.5, 0], so
            // with a 40 px wide item and ax = -1 the item starts 40 px to the left.
            float ax = fallRight ? UnityEngine.Random.Range(-1.5f, 0) : UnityEngine.Random.Range(0f, 1.5f);
            // The vertical jitter is within half the item's height either way.
            float ay = UnityEngine.Random.Range(-0.5f, 0.5f);
            Rect rect = itemRectTransform.getScreenRect();
            Vector3 offset = new Vector3(ax * rect.width, ay * rect.height, 0);
            // center.y − extents.y is the bottom of the mesh bounds in the bounds transform's
            // local space. Bounds with center (0,1,0) and extents (0.5,1,0.5) give local (0,0,0),
            // which is then moved to world and then to screen space.
            itemRectTransform.position = mainCamera.WorldToScreenPoint(bounds.TransformPoint(new Vector3(boundsTable.center.x, boundsTable.center.y - boundsTable.extents.y, boundsTable.center.z))) + offset;
            // The position passed on already includes the offset, and the offset is also passed on
            // its own for emission toward a live object.
            controller.init(objectController, itemRectTransform.position, resource, offset, fallRight);
        }

        public void emit (IAbstractObjectController objectController, IResources resources) {
            // Emits one falling item per resource in the collection.
            foreach (IResource resource in resources) {
                emit(objectController, resource);
            }
        }

        public void reset () {
            FallingResourceHeapItemUIController[] controllers = itemsContainer.GetComponentsInChildren<FallingResourceHeapItemUIController>(false);
            foreach (FallingResourceHeapItemUIController controller in controllers) {
                // This releases items straight to the pool, with no Destroy animation and no
                // resource emission.
                controller.destroy();
            }
        }
    }
}
