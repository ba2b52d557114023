/*
 * Detail panel for a garbage object. It shows remaining over total resource, e.g. "3/10", and
 * loads the icon for the resource kind. Dragging it hands this panel's garbage controller to the
 * garbage chopping gestures context and makes that context current. Its three services are
 * LazyDependency wrappers, resolved on first access through the properties.
 */
namespace UIControllers
{
    using Controllers;

    using Lazy;

    using UnityEngine;
    using UnityEngine.UI;


    public class GarbageChoppingUIController: DraggableItemsUIController<GarbageController>
    {
        private LazyDependency<GesturesContextManager> _gesturesContextManager = new LazyDependency<GesturesContextManager>(false);
        private LazyDependency<GarbageChoppingGesturesContext> _garbageChoppingGesturesContext = new LazyDependency<GarbageChoppingGesturesContext>(false);
        private LazyDependency<SpritesLoader> _spritesLoader = new LazyDependency<SpritesLoader>(false);

        public RectTransform Chopper;
        public Text ResourceLabel;
        public Image GarbageTypeIcon;


        protected GesturesContextManager gesturesContextManager
        {
            get
            {
                return _gesturesContextManager.Force;
            }
        }


        protected GarbageChoppingGesturesContext garbageChoppingGesturesContext
        {
            get
            {
                return _garbageChoppingGesturesContext.Force;
            }
        }


        protected SpritesLoader spritesLoader
        {
            get
            {
                return _spritesLoader.Force;
            }
        }


        /// <summary>
        /// The initial garbage controller is set before the swap, so the chopping context already
        /// holds it when it replaces the current context.
        /// </summary>
        public void dragged()
        {
            garbageChoppingGesturesContext.initialGarbageController = ObjectController;
            gesturesContextManager.replaceContext(garbageChoppingGesturesContext);
        }


        public override void show(IWithUIStack objectController)
        {
            base.show(objectController);

            ResourceLabel.text = string.Format("{0}/{1}", ObjectController.Model.RestResource, ObjectController.Model.TotalResource);

            // The sprite for the resource kind loads asynchronously into GarbageTypeIcon, so the
            // icon may appear after the label.
            spritesLoader.LoadSpriteToImageAsync(ObjectController.GeneralModel.Resource.Kind, GarbageTypeIcon, true);
        }


        protected override float MinSize
        {
            get
            {
                return 250f;
            }
        }
    }
}
