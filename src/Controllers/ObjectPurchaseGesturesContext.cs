/*
 * Lets the player take an item from the shop and put a new purchasable object into the world,
 * either by dragging its icon or by tapping it. A press records the icon under the finger in
 * draggedItem, and the pan handlers start createObject only when the drag heads in a set
 * direction. A tap places the object near the screen centre, or buys a special item outright.
 * createObject builds the controller, picks a cell, places it, hides the shop and pushes an
 * arrangement context that takes over the gestures.
 */
using System;
using Events;
using IoC;
using Lazy;
using Models;
using Shop;
using UIControllers;
using UnityDI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Controllers
{
    public class ObjectPurchaseGesturesContext : GesturesContext
    {
        /// <summary>
        /// Icon picked by the last press, or null; both pan handlers return at once while it is
        /// null.
        /// </summary>
        private IShopItem draggedItem;
        /// <summary>
        /// Minus half the object's size in cells, so the object's middle rather than its corner
        /// lands on the chosen cell.
        /// </summary>
        private int gridOffsetX;
        private int gridOffsetY;

        /// <summary>
        /// Controller of the object being bought; created in createObject and cleared on subscribe.
        /// </summary>
        protected IPurchasableObjectController objectController;

        private readonly LazyDependency<FlyingMessageController> _flyingMessageController = new LazyDependency<FlyingMessageController>();
        private readonly LazyDependency<IShopController> _shopUIController = new LazyDependency<IShopController>();
        private readonly LazyDependency<Grid.IGrid> _grid = new LazyDependency<Grid.IGrid>();
        private readonly LazyDependency<FertilizerAreaArrangementGesturesContext> _fertilizerAreaArrangementGesturesContext = new LazyDependency<FertilizerAreaArrangementGesturesContext>();
        private readonly LazyDependency<PrinceCamera.CameraPlanetViewGesturesContext> _cameraPlanetViewGesturesContext = new LazyDependency<PrinceCamera.CameraPlanetViewGesturesContext>();
        private readonly LazyDependency<GesturesContextManager> _gesturesContextManager = new LazyDependency<GesturesContextManager>();
        private readonly LazyDependency<WorldController> _worldController = new LazyDependency<WorldController>();
        private readonly LazyDependency<TutorialController> _tutorialController = new LazyDependency<TutorialController>();
        private readonly LazyDependency<UILockerController> _uiLockerController = new LazyDependency<UILockerController>();
        private readonly LazyDependency<ModelsDirectory> _modelsDirectory = new LazyDependency<ModelsDirectory>();
        private readonly LazyDependency<ArrangementButtonsUIController> _arrangementButtonsUIController = new LazyDependency<ArrangementButtonsUIController>();
        private readonly LazyDependency<TutorialHandUIController> _tutorialHandUIController = new LazyDependency<TutorialHandUIController>();

        public PanGesture Pan;
        public TouchScript.Gestures.TapGesture Tap;
        public TouchScript.Gestures.PressGesture Press;
        /// <summary>
        /// Where the last press happened; panStartedHandler measures the drag direction from this
        /// point.
        /// </summary>
        private Vector2 pressScreenPosition;

        protected FlyingMessageController flyingMessageController
        {
            get { return _flyingMessageController.Force; }
        }

        protected IShopController shopUIController
        {
            get { return _shopUIController.Force; }
        }

        protected Grid.IGrid grid
        {
            get { return _grid.Force; }
        }

        protected FertilizerAreaArrangementGesturesContext fertilizerAreaArrangementGesturesContext
        {
            get { return _fertilizerAreaArrangementGesturesContext.Force; }
        }

        protected PrinceCamera.CameraPlanetViewGesturesContext cameraPlanetViewGesturesContext
        {
            get { return _cameraPlanetViewGesturesContext.Force; }
        }

        protected GesturesContextManager gesturesContextManager
        {
            get { return _gesturesContextManager.Force; }
        }

        protected WorldController worldController
        {
            get { return _worldController.Force; }
        }

        protected TutorialController tutorialController
        {
            get { return _tutorialController.Force; }
        }

        protected UILockerController uiLockerController
        {
            get { return _uiLockerController.Force; }
        }

        protected ModelsDirectory modelsDirectory
        {
            get { return _modelsDirectory.Force; }
        }

        protected ArrangementButtonsUIController arrangementButtonsUIController
        {
            get { return _arrangementButtonsUIController.Force; }
        }

        protected TutorialHandUIController tutorialHandUIController
        {
            get { return _tutorialHandUIController.Force; }
        }

        /// <summary>
        /// Registers this instance in the IoC container as soon as it wakes, then turns its logging
        /// off.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            registerInstance();
            Loggable = false;
        }

        /// <summary>
        /// Virtual so that a subclass can change how it is registered.
        /// </summary>
        protected virtual void registerInstance()
        {
            IoCContainer.RegisterInstance(this);
        }

        protected override void subscribe()
        {
            Log("subscribe");
            base.subscribe();
            Pan.TransformStarted += panStartedHandler;
            Pan.Transformed += pannedHandler;
            Press.Pressed += pressedHandler;
            Tap.Tapped += tappedHandler;
            // Clears what an earlier activation left, so a stale icon or controller cannot start a
            // new purchase.
            draggedItem = null;
            objectController = null;
        }

        protected override void unsubscribe()
        {
            Log("unsubscribe");
            base.unsubscribe();
            Pan.TransformStarted -= panStartedHandler;
            Pan.Transformed -= pannedHandler;
            Tap.Tapped -= tappedHandler;
            Press.Pressed -= pressedHandler;
        }

        /// <summary>
        /// Returns item linked with draggable item, located at touch position.
        /// If item is not shop item, or its state does not match desiredState, null is returned.
        /// </summary>
        private IShopItem getInteractedItem(Vector2 position, ShopItemState desiredState)
        {
            // Collects every UI element under the point through the current EventSystem, not only
            // the topmost one, so an icon under other UI is still found.
            var hits = new System.Collections.Generic.List<RaycastResult>();

            PointerEventData ped = new PointerEventData(EventSystem.current);
            ped.position = position;

            EventSystem.current.RaycastAll(ped, hits);

            if (hits.Count > 0)
            {
                // Find returns a default RaycastResult when no hit has this tag; its gameObject is
                // then null, which the next check catches.
                var hit = hits.Find(testedHit => testedHit.gameObject.tag == "Shop Item Icon");

                if (hit.gameObject == null)
                {
                    return null;
                }

                var item = hit.gameObject.GetComponentInParent<IShopItem>();

                // State is tested as flags, so sharing any bit with desiredState is enough and an
                // exact match is not needed.
                return (item.State & desiredState) != 0 ? item : null;
            }

            return null;
        }

        /// <summary>
        /// Runs before a pan is recognised, so the drag handlers know which icon, if any, the
        /// finger went down on.
        /// </summary>
        private void pressedHandler(object sender, EventArgs e)
        {
            pressScreenPosition = Press.ScreenPosition;
            draggedItem = getInteractedItem(pressScreenPosition, ShopItemState.Draggable);
        }

        private void createObject(IShopItem item, TouchScript.Gestures.Gesture gesture)
        {
            try
            {
                IObjectControllersFactory objectControllersFactory = IoCContainer.Resolve<IObjectControllersFactory>();

                // The kind in the item's model decides which controller the factory makes.
                objectController = objectControllersFactory.create(item.getModel<PurchasableObjectGeneralModel>().Kind) as IPurchasableObjectController;

                Models.Size objectSize = objectController.Model.Size;

                // Integer division truncates toward zero: a 3×2 object gives offsets -1 and -1,
                // and a 1×1 object gives 0 and 0.
                gridOffsetX = -objectSize.X / 2;
                gridOffsetY = -objectSize.Y / 2;

                Position position;

                // A tap has no drop point, so the object starts at the cell under the screen
                // centre.
                if (gesture is TouchScript.Gestures.TapGesture)
                {
                    position = worldController.screenToPosition(new Vector2(Screen.width / 2f, Screen.height / 2f));
                    position.applyOffset(gridOffsetX, gridOffsetY);

                    LocationController location = worldController.getLocation(position.Location);

                    Position initPosition = position.clone();

                    bool suitablePosFound = false;

                    // Each call shifts from the start, so the visited cells form a grid around
                    // the centre.
                    Action<int, int> checkCoordsFunction = (i, j) =>
                    {
                        position = initPosition.clone();
                        position.applyOffset(j, i);
                        suitablePosFound = location.couldBindToArea(position, objectSize);
                    };

                    // The search runs only when the centre cell cannot take the object. shift (1
                    // to 5) goes to the second offset argument and reverseShift (0 to 5) to the
                    // first, each in four sign combinations, for up to 120 checks; the first cell
                    // that fits wins. For example, if the cell one shift away with reverseShift 0
                    // fits, the first call finds it. With reverseShift 0 two of the calls test the
                    // same cell.
                    if (!location.couldBindToArea(position, objectSize))
                    {
                        for (int shift = 1; shift < 6; shift++)
                        {
                            for (int reverseShift = 0; reverseShift < 6; reverseShift++)
                            {
                                checkCoordsFunction(-shift, reverseShift);
                                if (suitablePosFound) break;

                                checkCoordsFunction(shift, -reverseShift);
                                if (suitablePosFound) break;

                                checkCoordsFunction(-shift, -reverseShift);
                                if (suitablePosFound) break;

                                checkCoordsFunction(shift, reverseShift);
                                if (suitablePosFound) break;
                            }

                            if (suitablePosFound) break;
                        }
                    }
                    // When nothing fits, the object still goes to the centre cell, using the clone
                    // taken before the search.
                    if (!suitablePosFound)
                    {
                        position = initPosition;
                    }
                }
                else
                {
                    // Drag path: the cell under the finger, shifted so the object is centred on
                    // it.
                    position = worldController.screenToPosition(gesture.ScreenPosition);
                    position.applyOffset(gridOffsetX, gridOffsetY);
                }

                // On a locked location the object is either placed with a warning message, or
                // refused through the exception, which the catch below turns into the same message
                // after destroying the object.
                if (worldController.isLocationLocked(position.Location))
                {
                    if (worldController.enableObjectArrangementOnLocked)
                    {
                        //Arrange object on locked location
                        flyingMessageController.emit("bad_location");
                    }
                    else
                    {
                        //Cannot arrange object on locked location, just throw exception
                        throw new WorldControllerException("Cannot place on locked location");
                    }
                }

                worldController.placeObject(objectController, position);

                // preSale runs on the object after it is already placed in the world.
                objectController.preSale();

                shopUIController.hide();

                // Fertilizer objects get their own area arrangement context; all other objects get
                // the purchase arrangement context from the IoC container.
                if (objectController is FertilizerApplyController)
                {
                    fertilizerAreaArrangementGesturesContext.ObjectController = objectController;
                    gesturesContextManager.pushContext(fertilizerAreaArrangementGesturesContext);
                }
                else
                {
                    ObjectPurchaseArrangementGestureContext objectArrengementContext =
                        IoCContainer.Resolve<ObjectPurchaseArrangementGestureContext>();

                    objectArrengementContext.ObjectController = objectController;
                    // Only a drag passes a pin position, the finger's current point; a tap leaves
                    // it null.
                    objectArrengementContext.PinScreenPosition=gesture is TouchScript.Gestures.TapGesture? null : (Vector2?)gesture.ScreenPosition;
                    gesturesContextManager.pushContext(objectArrengementContext);

                    // The tutorial variant gets no onArrangementFinish handler; for the others the
                    // handler removes itself the first time it runs.
                    if (!(objectArrengementContext is TutorialObjectPurchaseArrangementGestureContext))
                        objectArrengementContext.onArrangementFinish += onArrangementFinish;

                    // After a tap the arrangement buttons are shown at once.
                    if (gesture is TouchScript.Gestures.TapGesture)
                    {
                        objectArrengementContext.displayButtons();
                        // The tutorial hand is shown again on the OK button only when it already
                        // points at that button and the button can be pressed.
                        if (tutorialHandUIController.component == arrangementButtonsUIController.OkButton &&
                            arrangementButtonsUIController.OkButton.interactable)
                        {
                            tutorialHandUIController.display(arrangementButtonsUIController.OkButton);
                        }
                    }
                }
            }
            catch (WorldControllerException e)
            {
                // Undo path: the half-made object is destroyed and the shop is closed; the
                // tutorial resumes if it should run and the UI is still locked.
                LogException(e);
                objectController.destroy();
                shopUIController.hide();
                flyingMessageController.emit("bad_location");

                if (tutorialController.ShouldRun && uiLockerController.locked)
                {
                    tutorialController.run();
                }
            }
        }

        /// <summary>
        /// Resolves the arrangement context to detach itself, so each subscription fires once.
        /// After a successful seedbed purchase it reopens the shop on the plants tab for that
        /// seedbed's kind, unless the seedbed's shop state is Complete.
        /// </summary>
        private void onArrangementFinish(bool success, IPurchasableObjectController objectController)
        {
            ObjectPurchaseArrangementGestureContext arrangementContext = IoCContainer.Resolve<ObjectPurchaseArrangementGestureContext>();

            arrangementContext.onArrangementFinish -= onArrangementFinish;

            if (!success || !(objectController is SeedbedController))
            {
                return;
            }

            ShopItemState seedbedState = ShopItemStateHelper.getItemState(modelsDirectory.Seedbeds, objectController.Model.Kind);

            if (seedbedState == ShopItemState.Complete) //User buy last seedbed
            {
                return;
            }

            shopUIController.display(ShopTabType.Plants, objectController.Model.Kind);
        }

        private void checkPanAngle(float panAngle)
        {
            // Atan2 gives degrees in (-180, 180], and the delta is start minus current, so values
            // near 0 mean the finger moved toward smaller x. For example, a drag from (500,300) to
            // (400,320) gives a delta of (100,-20), about -11°, and creates the object; a drag
            // straight toward larger x gives 180° and is ignored.
            if (Mathf.Abs(panAngle) < 50)
            {
                createObject(draggedItem, Pan);
            }
        }

        private void panStartedHandler(object sender, EventArgs e)
        {
            if (draggedItem == null)
            {
                return;
            }

            // Direction measured from the press point to where the pan was recognised.
            Vector2 deltaPosition = pressScreenPosition - Pan.ScreenPosition;
            float angleBetweenLines = Mathf.Atan2(deltaPosition.y, deltaPosition.x) * Mathf.Rad2Deg;

            checkPanAngle(angleBetweenLines);
        }

        private void pannedHandler(object sender, EventArgs e)
        {
            if (draggedItem == null)
            {
                return;
            }

            // Later steps use the movement since the previous position, and steps of 5 pixels or
            // less are skipped.
            Vector2 deltaPosition = Pan.PreviousScreenPosition - Pan.ScreenPosition;

            if (deltaPosition.magnitude > 5)
            {
                float angleBetweenLines = Mathf.Atan2(deltaPosition.y, deltaPosition.x) * Mathf.Rad2Deg;

                checkPanAngle(angleBetweenLines);
            }
        }

        private void tappedHandler(object sender, EventArgs e)
        {
            // Taps use a different state filter than presses, and this local hides the field, so a
            // tap never changes draggedItem.
            var draggedItem = getInteractedItem(Tap.ScreenPosition, ShopItemState.DraggableSpecial);

            if (draggedItem == null)
            {
                return;
            }

            // An exact Special state, not a shared flag: such an item is bought as a rare resource
            // pack for gold on the spot and never enters the world.
            if (draggedItem.State == ShopItemState.Special)
            {
                RareGeneralModel rareGeneralModel = draggedItem.getModel<RareGeneralModel>();
                IResource rare = Models.Rare.create(rareGeneralModel.Kind, rareGeneralModel.PackSize);
                worldController.buyResourcesForGold(rare);
                shopUIController.hide();
                flyingMessageController.emitIncome(rare);
            }
            else
            {
                createObject(draggedItem, Tap);
            }
        }

        protected override Color DefaultLogColor
        {
            get { return Color.yellow; }
        }
    }
}
