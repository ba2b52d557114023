/*
 * Runs the scripted tutorial as a chain of small steps. Each step records a stage key with
 * stageComplete, moves the planet camera, swaps the active gesture context, shows a hint (arrow,
 * pointing hand, speech balloon or shop drag hand) and locks the UI to the one control the player
 * should use. Steps are linked by one-shot handlers on GameEvents and dialog events that remove
 * themselves when they fire, and by public methods such as raRoseTapped or rosePlanted that
 * outside callers invoke. run() is the entry point: it resets listeners, coroutines, hints,
 * dialogs and camera, then resumes at the step matching the user's saved stage. The fields
 * boughtSeedbeds, princeHouseRuinsFocusedByTap and displayPlantingTutorialWhenSuggesting carry
 * state from one step to a later handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Models;
using Events;
using Lazy;
using PrinceCamera;
using proto.model;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;
using Utils;
using IoC;
using UIControllers;
using Shop;

namespace Controllers
{
	/// <summary>
	/// Registered in the IoC container in Awake so other code can resolve it. A step is entered
	/// either by run() for the saved stage or by a callback into one of the public methods.
	/// </summary>
	public class TutorialController : DependentBehaviour
	{
		/// <summary>
		/// Lazy handles created in Awake; each is resolved on its first Force. run() calls
		/// invalidate on the ones tied to world objects (user, roses, wand, thorn, house, storage,
		/// fox den) before any step reads them again.
		/// </summary>
		private LazyDependency<UIControllers.TutorialSpeechBalloonUIController> TutorialSpeechBalloonUIController;
		private LazyDependency<UIControllers.StoryUIController> StoryUIController;
		private LazyDependency<RaRoseController> RaRoseController;
		private LazyDependency<RaWandController> RaWandController;
		private LazyDependency<RoseController> RoseController;
		private LazyDependency<UIControllers.TutorialArrowUIController> TutorialArrowUIController;
		private LazyDependency<UIControllers.TutorialRosePlantingUIController> TutorialRosePlantingUIController;
		private LazyDependency<PrinceHouseThornController> PrinceHouseThornController;
		private LazyDependency<UIControllers.TutorialPrinceHouseThornChopUIController> TutorialPrinceHouseThornChopUIController;
		private LazyDependency<UIControllers.TutorialChoppingUIController> TutorialChoppingUIController;
		private LazyDependency<PrinceHouseController> PrinceHouseController;
		private LazyDependency<UIControllers.TutorialHandUIController> TutorialHandUIController;
		private LazyDependency<UIControllers.QuestOwnersListUIController> QuestOwnersListUIController;
		private LazyDependency<UIControllers.QuestOwnerUIController> QuestOwnerUIController;
		private LazyDependency<UIControllers.UILockerController> UILockerController;
		private LazyDependency<IShopController> ShopUIController;
		private LazyDependency<UIControllers.TutorialShopDragHandUIController> TutorialShopDragHandUIController;
		private LazyDependency<UIControllers.TutorialPlantingUIController> TutorialPlantingUIController;
		private LazyDependency<UIControllers.TutorialHarvestUIController> TutorialHarvestUIController;
		private LazyDependency<UserController> UserController;
		private LazyDependency<StorageController> StorageController;
		private LazyDependency<UIControllers.ArrangementButtonsUIController> ArrangementButtonsUIController;
		private LazyDependency<UIControllers.LevelupUIController> LevelupUIController;
		private LazyDependency<FoxDenController> FoxDenController;
		private LazyDependency<UIControllers.TelescopeUIController> TelescopeUIController;

		/// <summary>
		/// The [Dependency] properties are filled by IoCContainer.BuildUp, which run() calls only
		/// on its first call. Getters are private, so only this class reads them.
		/// </summary>
		[Dependency]
		public GesturesContextManager GesturesContextManager { private get; set; }

		[Dependency]
		public CameraSpaceView CameraSpaceView { private get; set; }

		[Dependency]
		public CameraPlanetView CameraPlanetView { private get; set; }

		[Dependency]
		public WorldController WorldController { private get; set; }

		[Dependency]
		public PrinceController PrinceController { private get; set; }

		[Dependency]
		public TutorialRaRoseGestureContext TutorialRaRoseGestureContext { private get; set; }

		/// <summary>
		/// Gesture context for the rose-planting steps; tutorialArrowOverBlRose, roseNotPlanted and
		/// displayBlRoseSpeechBalloon all switch to it.
		/// </summary>
		[Dependency]
		public TutorialBlRoseGestureContext TotorialBlRoseGestureContext { private get; set; }

		[Dependency]
		public TutorialRosePrePlantingGestureContext TutorialRosePrePlantingGestureContext { private get; set; }

		[Dependency]
		public TutorialRaWandGestureContext TutorialRaWandGestureContext { private get; set; }

		[Dependency]
		public TutorialPrinceHouseThornContext TutorialPrinceHouseThornContext { private get; set; }

		[Dependency]
		public TutorialPrinceHouseThornPreChoppingGestureContext TutorialPrinceHouseThornPreChoppingGestureContext { private get; set; }

		[Dependency]
		public TutorialPrinceHouseGestureContext TutorialPrinceHouseGestureContext { private get; set; }

		[Dependency]
		public CameraPlanetViewGesturesContext CameraPlanetViewGesturesContext { private get; set; }

		/// <summary>
		/// Pre-planting context that cameraFocusedOnSeedbed makes active when the camera reaches a
		/// seedbed.
		/// </summary>
		[Dependency]
		public TutorialSeedbedPrePlantingGestureContext TutorialSeedbedsGestureContext { private get; set; }

		/// <summary>
		/// cameraFocusedOnSeedbed registers this instance in the IoC container as the
		/// SeedbedPlantingGestureContext during the planting step.
		/// </summary>
		[Dependency]
		public TutorialSeedbedPlantingGestureContext TutorialSeedbedPlantingGestureContext { private get; set; }

		/// <summary>
		/// Put back as the registered SeedbedPlantingGestureContext once a planting quest target
		/// reports complete in plantSeedbeds_questModifiedHandler.
		/// </summary>
		[Dependency]
		public DefaultSeedbedPlantingGestureContext DefaultSeedbedPlantingGestureContext { private get; set; }

		[Dependency]
		public ObjectFocusGesturesContext ObjectFocusGesturesContext { private get; set; }

		[Dependency]
		public TutorialSeedbedHarvestGestureContext TutorialSeedbedHarvestGestureContext { private get; set; }

		[Dependency]
		public TutorialStorageGestureContext TutorialStorageGestureContext { private get; set; }

		[Dependency]
		public CameraSpaceViewGesturesContext CameraSpaceViewGesturesContext { private get; set; }

		/// <summary>
		/// lockOnSeedbedIcon sets this context's arrangement callbacks and registers it as the
		/// ObjectPurchaseArrangementGestureContext while the player places tutorial seedbeds.
		/// </summary>
		[Dependency]
		public TutorialObjectPurchaseArrangementGestureContext TutorialObjectPurchaseArrangementGestureContext { private get; set; }

		/// <summary>
		/// Registered back as the ObjectPurchaseArrangementGestureContext after the third seedbed
		/// is accepted.
		/// </summary>
		[Dependency]
		public ObjectPurchaseArrangementGestureContext ObjectPurchaseArrangementGestureContext { private get; set; }

		[Dependency]
		public FoxController FoxController { private get; set; }

		/// <summary>
		/// Indexed by X and Y to get a cell's local position; displayShopPurchaseHint uses it to
		/// aim the drag hand at a grid cell.
		/// </summary>
		[Dependency]
		public Grid.IGrid Grid { private get; set; }

		[Dependency]
		public TutorialFoxGestureContext TutorialFoxGestureContext { private get; set; }

		[Dependency]
		public TutorialScopeGestureContext TutorialScopeGestureContext { private get; set; }

		[Dependency]
		public GesturesBankController GesturesBankController { private get; set; }

		/// <summary>
		/// canBeNull lets Force return null when no telescope exists; run() checks for null before
		/// the telescope branch uses it.
		/// </summary>
		private LazyDependency<TelescopeController> _telescopeController = new LazyDependency<TelescopeController>(canBeNull: true);
		protected TelescopeController telescopeController { get { return _telescopeController.Force; } }

		private LazyDependency<PrinceController> _princeController = new LazyDependency<PrinceController>();
		protected PrinceController princeController { get { return _princeController.Force; } }

		private LazyDependency<Grid.IGrid> _grid = new LazyDependency<Grid.IGrid>();
		protected Grid.IGrid grid { get { return _grid.Force; } }

		/// <summary>
		/// Calls base.Awake first, then registers this instance and creates every lazy handle.
		/// Nothing here calls Force, so no dependency is resolved during Awake.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();
			IoCContainer.RegisterInstance<TutorialController>(this);
			TutorialSpeechBalloonUIController = new LazyDependency<UIControllers.TutorialSpeechBalloonUIController>();
			StoryUIController = new LazyDependency<UIControllers.StoryUIController>();
			RaRoseController = new LazyDependency<Controllers.RaRoseController>();
			RaWandController = new LazyDependency<Controllers.RaWandController>();
			RoseController = new LazyDependency<Controllers.RoseController>();
			TutorialArrowUIController = new LazyDependency<UIControllers.TutorialArrowUIController>();
			TutorialRosePlantingUIController = new LazyDependency<UIControllers.TutorialRosePlantingUIController>();
			PrinceHouseThornController = new LazyDependency<PrinceHouseThornController>();
			TutorialPrinceHouseThornChopUIController = new LazyDependency<UIControllers.TutorialPrinceHouseThornChopUIController>();
			TutorialChoppingUIController = new LazyDependency<UIControllers.TutorialChoppingUIController>();
			PrinceHouseController = new LazyDependency<PrinceHouseController>();
			TutorialHandUIController = new LazyDependency<UIControllers.TutorialHandUIController>();
			QuestOwnersListUIController = new LazyDependency<UIControllers.QuestOwnersListUIController>();
			QuestOwnerUIController = new LazyDependency<UIControllers.QuestOwnerUIController>();
			UILockerController = new LazyDependency<UIControllers.UILockerController>();
			ShopUIController = new LazyDependency<IShopController>();
			TutorialShopDragHandUIController = new LazyDependency<UIControllers.TutorialShopDragHandUIController>();
			TutorialPlantingUIController = new LazyDependency<UIControllers.TutorialPlantingUIController>();
			TutorialHarvestUIController = new LazyDependency<UIControllers.TutorialHarvestUIController>();
			UserController = new LazyDependency<Controllers.UserController>();
			StorageController = new LazyDependency<Controllers.StorageController>();
			ArrangementButtonsUIController = new LazyDependency<UIControllers.ArrangementButtonsUIController>();
			LevelupUIController = new LazyDependency<UIControllers.LevelupUIController>();
			FoxDenController = new LazyDependency<Controllers.FoxDenController>();
			TelescopeUIController = new LazyDependency<UIControllers.TelescopeUIController>();
		}

		/// <summary>
		/// Waits the given seconds (WaitForSeconds uses scaled time) and then invokes the action
		/// once.
		/// </summary>
		private IEnumerator runActionWithDelayCoroutine(Action action, float delay)
		{
			yield return new WaitForSeconds(delay);
			action();
		}

		private IEnumerator runActionWithDelayCoroutine<T>(Action<T> action, T arg, float delay)
		{
			yield return new WaitForSeconds(delay);
			action(arg);
		}

		/// <summary>
		/// Frame-count delay: yields one frame per loop turn. With the default of 2 it skips two
		/// frames and runs the action on the third frame update. With zero or a negative count the
		/// action runs at once, inside StartCoroutine.
		/// </summary>
		private IEnumerator runActionWithDelayCoroutine(Action action, int framesNumber)
		{
			while (framesNumber > 0)
			{
				--framesNumber;
				yield return null;
			}
			action();
		}

		private IEnumerator runActionWithDelayCoroutine<T>(Action<T> action, T arg, int framesNumber)
		{
			while (framesNumber > 0)
			{
				--framesNumber;
				yield return null;
			}
			action(arg);
		}

		/// <summary>
		/// These wrappers run the coroutines on this component, so StopAllCoroutines in run()
		/// cancels any delayed step still pending. Overloads are chosen by argument type: a float
		/// literal such as 0.5f means seconds, while an int such as 2 means frames.
		/// </summary>
		private void runActionWithDelay(Action action, float delay)
		{
			StartCoroutine(runActionWithDelayCoroutine(action, delay));
		}

		private void runActionWithDelay<T>(Action<T> action, T arg, float delay)
		{
			StartCoroutine(runActionWithDelayCoroutine(action, arg, delay));
		}

		private void runActionWithDelay(Action action, int framesNumber = 2)
		{
			StartCoroutine(runActionWithDelayCoroutine(action, framesNumber));
		}

		private void runActionWithDelay<T>(Action<T> action, T arg, int framesNumber = 2)
		{
			StartCoroutine(runActionWithDelayCoroutine(action, arg, framesNumber));
		}

		/// <summary>
		/// Turns gestures back on after run() disabled them for a new user, and zooms the space
		/// camera to its maximum planet-view zoom.
		/// </summary>
		private void focusOnRaRose()
		{
			GesturesBankController.enableAllGestures();
			CameraSpaceView.toMaxPlanetViewZoom();
		}

		/// <summary>
		/// A single shared balloon controller is used. Its text is set first and then it is pushed
		/// onto the target object's UI stack, so the text is in place before it is shown.
		/// </summary>
		private void displaySpeechBalloon(IWithUIStack objectController, string speech)
		{
			TutorialSpeechBalloonUIController.Force.Text = speech;
			objectController.pushUI(TutorialSpeechBalloonUIController.Force);
		}

		/// <summary>
		/// Pushes the RaRose gesture context rather than replacing it; the caller,
		/// initialCameraPlanetViewEnterHandler, has just cleared the stack.
		/// </summary>
		private void displayRaRoseSpeech()
		{
			displaySpeechBalloon(RaRoseController.Force, "buble_help");
			GesturesContextManager.pushContext(TutorialRaRoseGestureContext);
		}

		/// <summary>
		/// Step after the player taps the first rose. It pops the balloon, opens the story dialog,
		/// subscribes raRoseStoryClosed for its close, sends a collect request for the rose, and
		/// unlocks the UI so the dialog can be used.
		/// </summary>
		public void raRoseTapped()
		{
			UserController.Force.stageComplete("a_buble_help_tap");
			RaRoseController.Force.popUI();
			StoryUIController.Force.display(QuestGeneralModel.create(Controllers.RoseController.OwnerKind, "rose_plant_me"));
			StoryUIController.Force.Events[DialogEventType.Closed] += raRoseStoryClosed;
			new CollectFakeRareRequest().run(RaRoseController.Force);
			UILockerController.Force.Unlock();
		}

		/// <summary>
		/// Removes itself so it fires once. It then destroys the tapped rose, moves on to the
		/// second rose with the arrow callback, and locks the UI again.
		/// </summary>
		private void raRoseStoryClosed()
		{
			UserController.Force.stageComplete("a_rose_plant_me_ok");
			StoryUIController.Force.Events[DialogEventType.Closed] -= raRoseStoryClosed;
			RaRoseController.Force.destroy();
			focusOnBlRose(tutorialArrowOverBlRose);
			UILockerController.Force.Lock();
		}

		/// <summary>
		/// Clears the gesture stack, then attaches the given callback to the camera Focused event
		/// before focusing starts, so the callback is attached even if focusing ends right away.
		/// The callback must remove itself from Focused; tutorialArrowOverBlRose and
		/// displayBlRoseSpeechBalloon both do.
		/// </summary>
		private void focusOnBlRose(Action action)
		{
			GesturesContextManager.clearStack();
			GameEvents.Camera[CameraEventType.Focused] += action;
			CameraPlanetView.focusOnObject(RoseController.Force);
		}

		/// <summary>
		/// Runs once the camera reaches the second rose. It removes itself, sets the rose gesture
		/// context and points the arrow at the rose.
		/// </summary>
		private void tutorialArrowOverBlRose()
		{
			GameEvents.Camera[CameraEventType.Focused] -= tutorialArrowOverBlRose;
			GesturesContextManager.replaceContext(TotorialBlRoseGestureContext);
			TutorialArrowUIController.Force.display(RoseController.Force);
		}

		/// <summary>
		/// The player tapped the unplanted rose: the arrow is hidden, the planting UI opens on the
		/// rose, and the pre-planting context takes over. One of rosePlanted or roseNotPlanted is
		/// called next.
		/// </summary>
		public void notPlantedRoseTapped()
		{
			UserController.Force.stageComplete("a_rose_ruins_tap");
			TutorialArrowUIController.Force.hide();
			TutorialRosePlantingUIController.Force.show(RoseController.Force);
			GesturesContextManager.replaceContext(TutorialRosePrePlantingGestureContext);
		}

		/// <summary>
		/// Records the stage, sends the plant request, updates the rose controller's own state,
		/// then asks the player to tap the rose again through displayBlRoseSpeechBalloon.
		/// </summary>
		public void rosePlanted()
		{
			UserController.Force.stageComplete("a_rose_planted");
			new PlantRoseRequest().run(RoseController.Force);
			RoseController.Force.planted();
			displayBlRoseSpeechBalloon();
		}

		/// <summary>
		/// Planting was abandoned. This restores the arrow and gesture context from
		/// tutorialArrowOverBlRose without moving the camera.
		/// </summary>
		public void roseNotPlanted()
		{
			GesturesContextManager.replaceContext(TotorialBlRoseGestureContext);
			TutorialArrowUIController.Force.display(RoseController.Force);
		}

		/// <summary>
		/// Public and self-removing from Focused because run() passes it to focusOnBlRose as the
		/// focus callback. When rosePlanted calls it directly, the removal has nothing to remove.
		/// </summary>
		public void displayBlRoseSpeechBalloon()
		{
			GameEvents.Camera[CameraEventType.Focused] -= displayBlRoseSpeechBalloon;
			displaySpeechBalloon(RoseController.Force, "buble_look_wand");
			TutorialArrowUIController.Force.display(RoseController.Force);
			GesturesContextManager.replaceContext(TotorialBlRoseGestureContext);
		}

		/// <summary>
		/// Hides the balloon and opens the next story dialog; the UI is unlocked so the dialog can
		/// be closed, and blRoseStoryClosed handles that close.
		/// </summary>
		public void plantedRoseTapped()
		{
			UserController.Force.stageComplete("a_buble_look_wand_tap");
			TutorialSpeechBalloonUIController.Force.hide();
			StoryUIController.Force.display(QuestGeneralModel.create(Controllers.RoseController.OwnerKind, "rose_take_wand"));
			StoryUIController.Force.Events[DialogEventType.Closed] += blRoseStoryClosed;
			UILockerController.Force.Unlock();
		}

		/// <summary>
		/// Locks the UI first, then records the stage and removes itself before moving the camera
		/// to the wand.
		/// </summary>
		private void blRoseStoryClosed()
		{
			UILockerController.Force.Lock();
			UserController.Force.stageComplete("a_rose_take_wand_ok");
			StoryUIController.Force.Events[DialogEventType.Closed] -= blRoseStoryClosed;
			focusOnRaWand();
		}

		/// <summary>
		/// Unlike focusOnBlRose this does not clear the gesture stack; cameraFocusedOnRaWand
		/// replaces the top context once focus ends.
		/// </summary>
		private void focusOnRaWand()
		{
			GameEvents.Camera[CameraEventType.Focused] += cameraFocusedOnRaWand;
			CameraPlanetView.focusOnObject(RaWandController.Force);
		}

		private void cameraFocusedOnRaWand()
		{
			GameEvents.Camera[CameraEventType.Focused] -= cameraFocusedOnRaWand;
			TutorialArrowUIController.Force.display(RaWandController.Force);
			GesturesContextManager.replaceContext(TutorialRaWandGestureContext);
		}

		/// <summary>
		/// The collect request runs on the wand controller before destroy is called on it. The
		/// camera then moves on to the thorn blocking the prince's house.
		/// </summary>
		public void raWandTapped()
		{
			UserController.Force.stageComplete("a_ra_wand_collected");
			new CollectFakeRareRequest().run(RaWandController.Force);
			TutorialArrowUIController.Force.hide();
			RaWandController.Force.destroy();
			focusOnPrinceHouseThorn();
		}

		/// <summary>
		/// Same pattern as focusOnBlRose, with a fixed handler: clear gestures, attach to Focused,
		/// then focus on the thorn.
		/// </summary>
		private void focusOnPrinceHouseThorn()
		{
			GesturesContextManager.clearStack();
			GameEvents.Camera[CameraEventType.Focused] += cameraFocusedOnPrinceHouseThorn;
			CameraPlanetView.focusOnObject(PrinceHouseThornController.Force);
		}

		/// <summary>
		/// Shows the balloon above the prince, points at the thorn, and opens the chopping help
		/// dialog. The UI is unlocked so that dialog can be closed; its Closed handler records the
		/// stage and locks again.
		/// </summary>
		private void cameraFocusedOnPrinceHouseThorn()
		{
			GameEvents.Camera[CameraEventType.Focused] -= cameraFocusedOnPrinceHouseThorn;
			displaySpeechBalloon(PrinceController, "buble_wow_wand");
			lockOnPrinceThouseThorn();
			TutorialChoppingUIController.Force.display();
			UILockerController.Force.Unlock();
			TutorialChoppingUIController.Force.Events[DialogEventType.Closed] += tutorialChoppingUIControllerClosedHandler;
		}

		/// <summary>
		/// Shared by the first thorn focus and princeHouseThornChopperReleased, so each chop
		/// attempt ends with the arrow and thorn context restored.
		/// </summary>
		private void lockOnPrinceThouseThorn()
		{
			TutorialArrowUIController.Force.display(PrinceHouseThornController.Force);
			GesturesContextManager.replaceContext(TutorialPrinceHouseThornContext);
		}

		private void tutorialChoppingUIControllerClosedHandler()
		{
			TutorialChoppingUIController.Force.Events[DialogEventType.Closed] -= tutorialChoppingUIControllerClosedHandler;
			UserController.Force.stageComplete("b_cut_help_closed");
			UILockerController.Force.Lock();
		}

		/// <summary>
		/// Opens the chopping UI on the thorn and switches to the pre-chopping gesture context; the
		/// arrow is hidden while the chop UI is up.
		/// </summary>
		public void princeHouseThornTapped()
		{
			UserController.Force.stageComplete("b_thorn_ruins_tap");
			TutorialPrinceHouseThornChopUIController.Force.show(PrinceHouseThornController.Force);
			GesturesContextManager.replaceContext(TutorialPrinceHouseThornPreChoppingGestureContext);
			TutorialArrowUIController.Force.hide();
		}

		/// <summary>
		/// Restores the arrow and context only while the thorn still has resource left. For
		/// example, with RestResource 2 the player is pointed back at the thorn; at 0 or below
		/// nothing is done here.
		/// </summary>
		public void princeHouseThornChopperReleased()
		{
			if (PrinceHouseThornController.Force.Model.RestResource > 0)
			{
				lockOnPrinceThouseThorn();
			}
		}

		/// <summary>
		/// Destroys the thorn controller, builds a house controller from the given proto object
		/// through the factory, places it at (0, 0) and then binds it to that position. Then it
		/// shows the balloon, sets the house context and points the arrow at the new house.
		/// </summary>
		public void replacePrinceHouseThornWithPrinceHouse(proto.model.PObj princeHousePObj)
		{
			PrinceHouseThornController.Force.destroy();
			IObjectControllersFactory factory = IoCContainer.Resolve<IObjectControllersFactory>();
			var princeHouseController = factory.create(princeHousePObj, false);
			WorldController.placeObject(princeHouseController, 0, 0);
			WorldController.bindObjectToPosition(princeHouseController);
			displaySpeechBalloon(PrinceController, "buble_wow_ruins");
			GesturesContextManager.replaceContext(TutorialPrinceHouseGestureContext);
			TutorialArrowUIController.Force.display(princeHouseController);
		}

		/// <summary>
		/// Read by princeHouseRuinsFocused to pick between the tap path and the resume-from-run
		/// path.
		/// </summary>
		private bool princeHouseRuinsFocusedByTap = false;
		/// <summary>
		/// Count of seedbeds accepted in the tutorial shop step. It is used as the index into
		/// SeedbedController.TutorialHintPosition, and run() restores it from the saved stage.
		/// </summary>
		private int boughtSeedbeds;
		/// <summary>
		/// When true, the next cameraFocusedOnSeedbed also opens the planting help dialog.
		/// </summary>
		private bool displayPlantingTutorialWhenSuggesting;

		/// <summary>
		/// Tap path into the house ruins: balloon and arrow are hidden, then the camera focuses
		/// with byTap set to true.
		/// </summary>
		public void princeHouseRuinsTapped()
		{
			UserController.Force.stageComplete("b_house_ruins_tap");
			TutorialSpeechBalloonUIController.Force.hide();
			TutorialArrowUIController.Force.hide();
			focusOnPrinceHouseRuins(byTap: true);
		}

		/// <summary>
		/// Opens the house's interactor directly and points the hand at the speedup button instead
		/// of refocusing the camera.
		/// </summary>
		public void princeHouseConstructionTapped()
		{
			TutorialArrowUIController.Force.hide();
			PrinceHouseController.Force.Interactor.OnFocused();
			showProducerSpeedupButtonHint();
		}

		/// <summary>
		/// The flag is stored before the Focused handler is attached, so the handler reads this
		/// call's value. The UI is locked while the camera moves.
		/// </summary>
		private void focusOnPrinceHouseRuins(bool byTap)
		{
			princeHouseRuinsFocusedByTap = byTap;
			GesturesContextManager.clearStack();
			GameEvents.Camera[CameraEventType.Focused] += princeHouseRuinsFocused;
			CameraPlanetView.focusOnObject(PrinceHouseController.Force);
			UILockerController.Force.Lock();
		}

		/// <summary>
		/// With byTap set, the house interactor is opened and the hand points at the StartButton of
		/// the ProducerPreproductionUIController read with peekUI. Otherwise (from run()) only the
		/// arrow and the house context are set, and the player has to tap the house.
		/// </summary>
		private void princeHouseRuinsFocused()
		{
			GameEvents.Camera[CameraEventType.Focused] -= princeHouseRuinsFocused;
			if (princeHouseRuinsFocusedByTap)
			{
				PrinceHouseController.Force.Interactor.OnFocused();
				TutorialHandUIController.Force.display(PrinceHouseController.Force.peekUI<ProducerPreproductionUIController>().StartButton);
			}
			else
			{
				TutorialArrowUIController.Force.display(PrinceHouseController.Force);
				GesturesContextManager.replaceContext(TutorialPrinceHouseGestureContext);
			}
		}

		/// <summary>
		/// Called when construction starts, so the hand moves to the speedup button.
		/// </summary>
		public void princeHouseConstructionBegan()
		{
			showProducerSpeedupButtonHint();
		}

		private void showProducerSpeedupButtonHint()
		{
			// Reads the ProducerSpeedupUIController with peekUI and points the hand at its
			// SpeedupButton.
			TutorialHandUIController.Force.display(PrinceHouseController.Force.peekUI<ProducerSpeedupUIController>().SpeedupButton);
		}

		/// <summary>
		/// Construction is done, so the hand is replaced by the arrow over the house and the house
		/// context comes back for collecting the reward.
		/// </summary>
		public void princeHouseConstructed()
		{
			TutorialHandUIController.Force.hide();
			TutorialArrowUIController.Force.display(PrinceHouseController.Force);
			GesturesContextManager.replaceContext(TutorialPrinceHouseGestureContext);
		}

		/// <summary>
		/// Unlocks the UI, hides the arrow and pops the house context. The next step waits for the
		/// level-up dialog to close.
		/// </summary>
		public void princeHouseRewardCollected()
		{
			UILockerController.Force.Unlock();
			TutorialArrowUIController.Force.hide();
			GesturesContextManager.popContext();
			LevelupUIController.Force.Events[DialogEventType.Closed] += levelTwoReachedDialogClosed;
		}

		/// <summary>
		/// Removes itself so later level-up dialogs do not restart this step.
		/// </summary>
		private void levelTwoReachedDialogClosed()
		{
			LevelupUIController.Force.Events[DialogEventType.Closed] -= levelTwoReachedDialogClosed;
			// in case shop dialog's opening animation will be not fast enough to make gestures' checks for objects in right order we make delay there
			runActionWithDelay(lockOnRoseQuestOwnerIconForBuySeedbedsQuest);
		}

		private void shopDialogClosedWhenBuyStorageQuest()
		{
			ShopUIController.Force._Events[DialogEventType.Closed] -= shopDialogClosedWhenBuyStorageQuest;
			TutorialShopDragHandUIController.Force.forceHide();
			UILockerController.Force.Lock();
		}

		/// <summary>
		/// Scans every IShopItem under the shop's items RectTransform and returns the first one
		/// whose PurchasableObjectGeneralModel Kind equals the given kind. Array.Find returns null
		/// when none matches.
		/// </summary>
		private IShopItem findShopItemUIControllerByKind(string kind)
		{
			return Array.Find(ShopUIController.Force._ItemsRectTransform.GetComponentsInChildren<IShopItem>(), (IShopItem shopItemUIController) => {
				return shopItemUIController.getModel<PurchasableObjectGeneralModel>().Kind == kind;
			});
		}

		/// <summary>
		/// The drag hand starts at the center of the item's icon background, taken through the
		/// icon's RectTransform. The target is the grid cell: its local position is moved into
		/// world space with the location's transform, then mapped to the screen with
		/// Camera.main.WorldToScreenPoint.
		/// </summary>
		private void displayShopPurchaseHint(IShopItem shopItemUIController, Position position)
		{
			var shopItemIconRectTransform = shopItemUIController._IconBackground.transform as RectTransform;
			Vector2 iconScreenPosition = shopItemIconRectTransform.TransformPoint(shopItemIconRectTransform.rect.center);
			Vector2 targetScreenLocation = Camera.main.WorldToScreenPoint(WorldController.getLocation(position.Location).transform.TransformPoint(Grid[position.X, position.Y].Position));

			TutorialShopDragHandUIController.Force.moveFromTo(iconScreenPosition, targetScreenLocation);
		}

		/// <summary>
		/// The target is offset from the icon center by 1.5 times the icon's on-screen size. For
		/// example, an icon centered at (500, 300) with size (100, 80) gives a target of (350,
		/// 180), down and to the left.
		/// </summary>
		private void displayShopPurchaseFixedHint(IShopItem shopItemUIController)
		{
			var shopItemIconRectTransform = shopItemUIController._IconBackground.transform as RectTransform;
			Vector2 iconScreenPosition = shopItemIconRectTransform.TransformPoint(shopItemIconRectTransform.rect.center);
			Rect iconScreenRect = shopItemIconRectTransform.getScreenRect();
			Vector2 targetScreenLocation = iconScreenPosition - iconScreenRect.size * 1.5f;

			TutorialShopDragHandUIController.Force.moveFromTo(iconScreenPosition, targetScreenLocation);
		}

		private void displayShopPurchaseHint(string kind, Position position)
		{
			displayShopPurchaseHint(findShopItemUIControllerByKind(kind), position);
		}

		/// <summary>
		/// Locks the whole UI while an object is being arranged; seedbedsArrangementBegan reuses
		/// it.
		/// </summary>
		public void storageArrangementBegan()
		{
			UILockerController.Force.Lock();
		}

		/// <summary>
		/// Clears LockedTap listeners first, which drops buySeedbedShopLockedTap so a locked tap no
		/// longer shows the shop drag hint. Then it chooses the button to unlock.
		/// </summary>
		public void storageArrangementComplete()
		{
			UILockerController.Force.Events[UILockerEventType.LockedTap].cleanAllListeners();
			refreshStorageArrangementComplete();
		}

		/// <summary>
		/// If the arranged object can be bound at its current cell, only the OK button is left
		/// unlocked and the hand points at it. Otherwise only Cancel is left unlocked and the hand
		/// is hidden.
		/// </summary>
		private void refreshStorageArrangementComplete()
		{
			if (WorldController.objectCouldBeBoundToItsPosition(TutorialObjectPurchaseArrangementGestureContext.ObjectController))
			{
				var buttonToLock = ArrangementButtonsUIController.Force.OkButton;
				UILockerController.Force.Lock(buttonToLock);
				TutorialHandUIController.Force.display(buttonToLock);
			}
			else
			{
				UILockerController.Force.Lock(ArrangementButtonsUIController.Force.CancelButton);
				TutorialHandUIController.Force.hide();
			}
		}

		/// <summary>
		/// Added to ArrangementBegan in lockOnSeedbedIcon, so the OK/Cancel choice is refreshed as
		/// soon as arranging starts.
		/// </summary>
		private void TutorialObjectPurchaseArrangementGestureContext_onArrangementBegan()
		{
			refreshStorageArrangementComplete();
		}

		/// <summary>
		/// Every pan hides the hand. When missedPress is true, the pan is passed on to the planet
		/// camera and the OK/Cancel choice is refreshed, because the object's cell may have
		/// changed.
		/// </summary>
		private void TutorialObjectPurchaseArrangementGestureContext_onPanned(bool missedPress)
		{
			TutorialHandUIController.Force.hide();

			if (missedPress)
			{
				CameraPlanetView.pannedHandler(TutorialObjectPurchaseArrangementGestureContext.Pan);
				refreshStorageArrangementComplete();
			}
		}

		private void waitTillBuySeedbedsQuestQuestStory()
		{
			GameEvents.Quests[QuestsEventType.Story] += buySeedbedsQuestStory;
		}

		private void buySeedbedsQuestStory(string questId)
		{
			GameEvents.Quests[QuestsEventType.Story] -= buySeedbedsQuestStory;
			// in case shop dialog's opening animation will be not fast enough to make gestures' checks for objects in right order we make delay there
			runActionWithDelay(lockOnRoseQuestOwnerIconForBuySeedbedsQuest);
		}

		/// <summary>
		/// Clears gestures, points the hand at the rose quest owner's icon and locks the UI to that
		/// icon. It listens for both the story dialog and the quest owner dialog opening. Whichever
		/// opens removes only its own handler; the other stays attached until it fires or until
		/// run() clears the dialog events.
		/// </summary>
		private void lockOnRoseQuestOwnerIconForBuySeedbedsQuest()
		{
			GesturesContextManager.clearStack();
			var questOwnerIconUIController = QuestOwnersListUIController.Force.getIconByOwner(Controllers.RoseController.OwnerKind);
			TutorialHandUIController.Force.display(questOwnerIconUIController);
			StoryUIController.Force.Events[DialogEventType.Opened] += storyDialogOpenedWithBuySeedbedsQuest;
			QuestOwnerUIController.Force.Events[DialogEventType.Opened] += questOwnerDialogOpenedWithBuySeedbedsQuest;
			UILockerController.Force.Lock(questOwnerIconUIController);
		}

		/// <summary>
		/// The story dialog opened instead of the quest owner dialog, so the UI is unlocked and the
		/// hand hidden, leaving the player free to read and close it.
		/// </summary>
		private void storyDialogOpenedWithBuySeedbedsQuest()
		{
			StoryUIController.Force.Events[DialogEventType.Opened] -= storyDialogOpenedWithBuySeedbedsQuest;
			UILockerController.Force.Unlock();
			TutorialHandUIController.Force.hide();
		}

		/// <summary>
		/// Globally locks the UI and waits half a second before looking for the quest's hint
		/// button, so no tap is taken while the dialog is opening.
		/// </summary>
		private void questOwnerDialogOpenedWithBuySeedbedsQuest()
		{
			QuestOwnerUIController.Force.Events[DialogEventType.Opened] -= questOwnerDialogOpenedWithBuySeedbedsQuest;
			TutorialHandUIController.Force.hide();
			UILockerController.Force.GlobalLock();
			runActionWithDelay(alignTutorialHandToQuestTargetHintButtonForBuySeedbedsQuest, 0.5f);
		}

		/// <summary>
		/// GetComponentInChildren&lt;Button&gt; takes the first Button under Targets. The UI is
		/// locked to it, and the seedbed step waits for the shop to open from that hint.
		/// </summary>
		private void alignTutorialHandToQuestTargetHintButtonForBuySeedbedsQuest()
		{
			UILockerController.Force.Unlock();
			var questTargetHintButton = QuestOwnerUIController.Force.Targets.GetComponentInChildren<Button>();
			TutorialHandUIController.Force.display(questTargetHintButton);
			UILockerController.Force.Lock(questTargetHintButton);
			ShopUIController.Force._Events[DialogEventType.Opened] += shopDialogOpenedWhenBuySeedbedsQuest;
		}

		/// <summary>
		/// Removes itself and waits the default two frames before locking on the seedbed icon.
		/// </summary>
		private void shopDialogOpenedWhenBuySeedbedsQuest()
		{
			ShopUIController.Force._Events[DialogEventType.Opened] -= shopDialogOpenedWhenBuySeedbedsQuest;
			runActionWithDelay(lockOnSeedbedIcon);
		}

		/// <summary>
		/// Stops the shop list from scrolling and locks the UI to the seedbed icon. A tap elsewhere
		/// calls buySeedbedShopLockedTap, which shows the drag hint for the current seedbed.
		/// </summary>
		private void lockOnSeedbedIcon()
		{
			TutorialHandUIController.Force.hide();
			ShopUIController.Force._Scroll.GetComponent<ScrollRect>().enabled = false;
			var shopItemUIController = findShopItemUIControllerByKind(Controllers.SeedbedController.Kind);
			UILockerController.Force.Lock(shopItemUIController._IconBackground);
			UILockerController.Force.Events[UILockerEventType.LockedTap] += buySeedbedShopLockedTap;

			// Resets missedPress before the arrangement starts, then sets the callbacks.
			// ArrangementBegan is first assigned and then extended with +=, so a repeated call
			// leaves it with just these two handlers. onPanned is only added to;
			// seedbedsArrangementAccepted and seedbedsArrangementRefused each remove one copy.
			TutorialObjectPurchaseArrangementGestureContext.missedPress = false;
			TutorialObjectPurchaseArrangementGestureContext.ArrangementBegan = seedbedsArrangementBegan;
			TutorialObjectPurchaseArrangementGestureContext.ArrangementComplete = seedbedsArrangementComplete;
			TutorialObjectPurchaseArrangementGestureContext.ArrangementAccepted = seedbedsArrangementAccepted;
			TutorialObjectPurchaseArrangementGestureContext.ArrangementRefused = seedbedsArrangementRefused;
			TutorialObjectPurchaseArrangementGestureContext.onPanned += TutorialObjectPurchaseArrangementGestureContext_onPanned;
			TutorialObjectPurchaseArrangementGestureContext.ArrangementBegan += TutorialObjectPurchaseArrangementGestureContext_onArrangementBegan;

			// From here until the third seedbed is accepted, resolving
			// ObjectPurchaseArrangementGestureContext returns the tutorial context.
			IoCContainer.RegisterInstance<Controllers.ObjectPurchaseArrangementGestureContext>(TutorialObjectPurchaseArrangementGestureContext);

			// The first hint is the fixed drag from the icon; the hint aimed at a grid cell
			// appears only after a locked tap. Closing the shop hides the drag hand.
			displayShopPurchaseFixedHint(shopItemUIController);
			ShopUIController.Force._Events[DialogEventType.Closed] += shopDialogClosedWhenBuySeedbedsQuest;
		}

		private void shopDialogClosedWhenBuySeedbedsQuest()
		{
			ShopUIController.Force._Events[DialogEventType.Closed] -= shopDialogClosedWhenBuySeedbedsQuest;
			TutorialShopDragHandUIController.Force.forceHide();
		}

		/// <summary>
		/// Seedbed arranging reuses the storage handlers: lock on begin, and the OK/Cancel choice
		/// on complete.
		/// </summary>
		public void seedbedsArrangementBegan()
		{
			storageArrangementBegan();
		}

		public void seedbedsArrangementComplete()
		{
			storageArrangementComplete();
		}

		/// <summary>
		/// Each accepted seedbed increments the count first. After the first and second the count
		/// is 1 or 2, so the shop reopens for the next one. After the third it is 3, so scrolling
		/// is restored, the UI unlocked, the buySeedbeds quest completed, the default arrangement
		/// context registered again, and the next story awaited.
		/// </summary>
		public void seedbedsArrangementAccepted()
		{
			TutorialHandUIController.Force.hide();
			GesturesBankController.enableAllGestures();
			TutorialObjectPurchaseArrangementGestureContext.onPanned -= TutorialObjectPurchaseArrangementGestureContext_onPanned;

			if (++boughtSeedbeds < 3)
			{
				displayShopOnSeedbedsTab();
			}
			else
			{
				ShopUIController.Force._Scroll.GetComponent<ScrollRect>().enabled = true;
				UILockerController.Force.Unlock();
				new QuestCompleteRequest().run(UserController.Force.Model.getQuestOwnerByKind(Controllers.RoseController.OwnerKind).Quests["buySeedbeds"]);
				IoCContainer.RegisterInstance<Controllers.ObjectPurchaseArrangementGestureContext>(ObjectPurchaseArrangementGestureContext);
				wailTillFirstWheatQuestStory();
			}
		}

		/// <summary>
		/// Opens the shop on the Plants tab scrolled to the seedbed kind, then waits two frames
		/// before locking on its icon. run() calls this when resuming with one or two seedbeds
		/// already bought.
		/// </summary>
		private void displayShopOnSeedbedsTab()
		{
			ShopUIController.Force.display(UIControllers.ShopTabType.Plants, Controllers.SeedbedController.Kind);
			runActionWithDelay(lockOnSeedbedIcon);
		}

		/// <summary>
		/// Refusal pops the arrangement context and reopens the shop without changing
		/// boughtSeedbeds, so the same hint position is used again.
		/// </summary>
		public void seedbedsArrangementRefused()
		{
			GesturesContextManager.popContext();
			TutorialObjectPurchaseArrangementGestureContext.onPanned -= TutorialObjectPurchaseArrangementGestureContext_onPanned;
			ShopUIController.Force.display(UIControllers.ShopTabType.Plants, Controllers.SeedbedController.Kind);
			runActionWithDelay(lockOnSeedbedIcon);
		}

		/// <summary>
		/// boughtSeedbeds stays between 0 and 2 while the shop step is active, so it picks the
		/// target cell for the seedbed being placed. For example, after one accepted seedbed the
		/// index is 1.
		/// </summary>
		private void buySeedbedShopLockedTap()
		{
			displayShopPurchaseHint(Controllers.SeedbedController.Kind, Controllers.SeedbedController.TutorialHintPosition[boughtSeedbeds]);
		}

		/// <summary>
		/// Attaches a one-shot handler to the next quest Story event; unlike the fox handlers,
		/// firstWheatQuestStory does not check questId.
		/// </summary>
		private void wailTillFirstWheatQuestStory()
		{
			GameEvents.Quests[QuestsEventType.Story] += firstWheatQuestStory;
		}

		public void firstWheatQuestStory(string questId)
		{
			GameEvents.Quests[QuestsEventType.Story] -= firstWheatQuestStory;
			lockOnRoseQuestOwnerIconForFirstWheatStory();
		}

		/// <summary>
		/// Same lock-on-icon pattern as the buy-seedbeds step, with its own handlers for the
		/// first-wheat quest.
		/// </summary>
		private void lockOnRoseQuestOwnerIconForFirstWheatStory()
		{
			GesturesContextManager.clearStack();
			var questOwnerIconUIController = QuestOwnersListUIController.Force.getIconByOwner(Controllers.RoseController.OwnerKind);
			TutorialHandUIController.Force.display(questOwnerIconUIController);
			StoryUIController.Force.Events[DialogEventType.Opened] += storyDialogOpenedWithFirstWheat;
			QuestOwnerUIController.Force.Events[DialogEventType.Opened] += questOwnerDialogOpenedWithFirstWheat;
			UILockerController.Force.Lock(questOwnerIconUIController);
		}

		private void storyDialogOpenedWithFirstWheat()
		{
			StoryUIController.Force.Events[DialogEventType.Opened] -= storyDialogOpenedWithFirstWheat;
			UILockerController.Force.Unlock();
			TutorialHandUIController.Force.hide();
		}

		/// <summary>
		/// Same half-second global lock as the buy-seedbeds path before the hint button is looked
		/// up.
		/// </summary>
		private void questOwnerDialogOpenedWithFirstWheat()
		{
			QuestOwnerUIController.Force.Events[DialogEventType.Opened] -= questOwnerDialogOpenedWithFirstWheat;
			TutorialHandUIController.Force.hide();
			UILockerController.Force.GlobalLock();
			runActionWithDelay(alignTutorialHandToQuestTargetHintButtonForFirstWheat, 0.5f);
		}

		/// <summary>
		/// Locks the UI to the hint button, then waits for the quest owner dialog to close and for
		/// the planting help dialog to close.
		/// </summary>
		private void alignTutorialHandToQuestTargetHintButtonForFirstWheat()
		{
			UILockerController.Force.Unlock();
			var questTargetHintButton = QuestOwnerUIController.Force.Targets.GetComponentInChildren<Button>();
			TutorialHandUIController.Force.display(questTargetHintButton);
			UILockerController.Force.Lock(questTargetHintButton);
			QuestOwnerUIController.Force.Events[DialogEventType.Closed] += questOwnerDialogClosedWithFirstWheat;
			TutorialPlantingUIController.Force.Events[DialogEventType.Closed] += tutorialPlantingUIControllerClosedHandler;
		}

		/// <summary>
		/// Sets the flag so the next seedbed focus also opens the planting help. Unlocking and then
		/// locking leaves the whole UI locked. It then waits for a camera focus and for quest
		/// target changes; unlike suggestSeedbedToPlant it does not run QuestHintPlantPlant itself.
		/// </summary>
		private void questOwnerDialogClosedWithFirstWheat()
		{
			QuestOwnerUIController.Force.Events[DialogEventType.Closed] -= questOwnerDialogClosedWithFirstWheat;
			GesturesContextManager.clearStack();
			displayPlantingTutorialWhenSuggesting = true;
			UILockerController.Force.Unlock();
			TutorialHandUIController.Force.hide();
			UILockerController.Force.Lock();
			GameEvents.Camera[CameraEventType.Focused] += cameraFocusedOnSeedbed;
			GameEvents.Quests[QuestsEventType.Modified] += plantSeedbeds_questModifiedHandler;
		}

		/// <summary>
		/// run() uses this to resume planting: the quest-modified handler is attached before the
		/// next seedbed is suggested.
		/// </summary>
		private void suggestNextSeedbedToPlant()
		{
			GameEvents.Quests[QuestsEventType.Modified] += plantSeedbeds_questModifiedHandler;
			suggestSeedbedToPlant();
		}

		/// <summary>
		/// Clears the flag so no planting help appears, attaches the focus handler, and runs the
		/// QuestHintPlantPlant request. Called again after each planting while the planting target
		/// is incomplete.
		/// </summary>
		public void suggestSeedbedToPlant()
		{
			GesturesContextManager.clearStack();
			displayPlantingTutorialWhenSuggesting = false;
			GameEvents.Camera[CameraEventType.Focused] += cameraFocusedOnSeedbed;
			new QuestHintPlantPlant().run();
		}

		/// <summary>
		/// Replaces the top gesture context with the pre-planting one. When the flag is set it
		/// unlocks the UI and opens the planting help. In both cases the tutorial planting context
		/// is registered for SeedbedPlantingGestureContext.
		/// </summary>
		private void cameraFocusedOnSeedbed()
		{
			GameEvents.Camera[CameraEventType.Focused] -= cameraFocusedOnSeedbed;
			GesturesContextManager.replaceContext(TutorialSeedbedsGestureContext);

			if (displayPlantingTutorialWhenSuggesting)
			{
				UILockerController.Force.Unlock();
				TutorialPlantingUIController.Force.display();
				TutorialPlantingUIController.Force.Events[DialogEventType.Closed] += tutorialPlantingUIControllerClosedHandler;
			}

			IoCContainer.RegisterInstance<Controllers.SeedbedPlantingGestureContext>(TutorialSeedbedPlantingGestureContext);
		}

		/// <summary>
		/// Finds the PlantPlant target of the rose owner's firstWheat quest. If it is not complete
		/// yet, another seedbed is suggested.
		/// </summary>
		public void seedbedsPlantingDone()
		{
			Models.QuestTargetModel plantPlantTarget = UserController.Force.Model.getQuestOwnerByKind(Controllers.RoseController.OwnerKind).Quests["firstWheat"].Targets.Find((Models.QuestTargetModel testedQuestTarget) => {
				return testedQuestTarget.Action == QuestTargetAction.PlantPlant;
			});

			if (!plantPlantTarget.IsComplete)
			{
				displayPlantingTutorialWhenSuggesting = false;
				suggestSeedbedToPlant();
			}
		}

		/// <summary>
		/// Fires for any modified quest target and acts only when that target is complete. It then
		/// restores the default planting context and makes sure three seedbeds are ripe by speeding
		/// up crops. For example, with 1 ripe it speeds up the first 2 seedbeds under crops. The
		/// ripe list is not changed inside the loop, so the bound stays the same.
		/// </summary>
		private void plantSeedbeds_questModifiedHandler(Models.QuestTargetModel questTarget)
		{
			if (questTarget.IsComplete)
			{
				GameEvents.Quests[QuestsEventType.Modified] -= plantSeedbeds_questModifiedHandler;
				IoCContainer.RegisterInstance<Controllers.SeedbedPlantingGestureContext>(DefaultSeedbedPlantingGestureContext);
				var seedbedsInRipeState = findSeedbeds(SeedbedState.Ripe);

				if (seedbedsInRipeState.Count < 3)
				{
					var seedbedsUnderCrops = findSeedbeds(SeedbedState.UnderCrops);

					for (int i = 0; i < 3 - seedbedsInRipeState.Count; ++i)
					{
						seedbedsUnderCrops[i].speedupProduction();
					}
				}

				// The harvest context is pushed on top of the stack, then the harvest help dialog
				// opens.
				GesturesContextManager.pushContext(TutorialSeedbedHarvestGestureContext);
				displayHarvestTutorial();
			}
		}

		/// <summary>
		/// Locks the UI again when planting help closes and records the stage.
		/// </summary>
		private void tutorialPlantingUIControllerClosedHandler()
		{
			TutorialPlantingUIController.Force.Events[DialogEventType.Closed] -= tutorialPlantingUIControllerClosedHandler;
			UILockerController.Force.Lock();
			UserController.Force.stageComplete("b_plant_help_closed");
		}

		/// <summary>
		/// Collects the SeedbedControllers under every location whose model state equals
		/// neededState. Returns an empty list when none match.
		/// </summary>
		private List<Controllers.SeedbedController> findSeedbeds(Models.SeedbedState neededState)
		{
			var locations = WorldController.Locations;
			var resultList = new List<Controllers.SeedbedController>();

			for (int i = 0; i < locations.Count; ++i)
			{
				var locationSeedbeds = Array.FindAll(locations[i].GetComponentsInChildren<Controllers.SeedbedController>(), (Controllers.SeedbedController testedSeedbedController) => {
					return testedSeedbedController.Model.State == neededState;
				});
				resultList.AddRange(locationSeedbeds);
			}

			return resultList;
		}

		/// <summary>
		/// Opens the harvest help and unlocks the UI so it can be closed. Closing it records the
		/// stage and moves on to the fox quests.
		/// </summary>
		private void displayHarvestTutorial()
		{
			TutorialHarvestUIController.Force.display();
			UILockerController.Force.Unlock();
			TutorialHarvestUIController.Force.Events[DialogEventType.Closed] += tutorialHarvestUIControllerClosedHandler;
		}

		private void tutorialHarvestUIControllerClosedHandler()
		{
			TutorialHarvestUIController.Force.Events[DialogEventType.Closed] -= tutorialHarvestUIControllerClosedHandler;
			UserController.Force.stageComplete("b_harvest_help_closed");
			waitForFirstFoxQuest();
		}

		/// <summary>
		/// Rebuilds the gesture stack with the planet camera context at the bottom and object focus
		/// on top, focused on the seedbed the harvest context last selected.
		/// </summary>
		public void seedbedHarvestUIOpened()
		{
			GesturesContextManager.clearStack();
			GesturesContextManager.pushContext(CameraPlanetViewGesturesContext);
			GesturesContextManager.pushContext(ObjectFocusGesturesContext);
			TutorialArrowUIController.Force.hide();
			ObjectFocusGesturesContext.Focus = TutorialSeedbedHarvestGestureContext.FocusedSeedbed;
		}

		/// <summary>
		/// Unlocks the UI and starts listening for both the helloFox story and the foxVolcano
		/// story.
		/// </summary>
		public void waitForFirstFoxQuest()
		{
			UILockerController.Force.Unlock();
			GameEvents.Quests[QuestsEventType.Story] += waitForFirstFoxQuestQuestStoryHandler;
			waitForBuyVolcanoFoxQuest();
		}

		/// <summary>
		/// Ignores other quest ids and stays attached. On helloFox it clears gestures, removes
		/// itself, moves the camera to the fox den with the fox context active, and passes the
		/// level-up dialog controller to Lock.
		/// </summary>
		private void waitForFirstFoxQuestQuestStoryHandler(string questId)
		{
			if (questId == "helloFox")
			{
				GesturesContextManager.clearStack();
				GameEvents.Quests[QuestsEventType.Story] -= waitForFirstFoxQuestQuestStoryHandler;
				GameEvents.Camera[CameraEventType.Focused] += cameraFocusedOnFoxDen;
				GesturesContextManager.replaceContext(TutorialFoxGestureContext);
				CameraPlanetView.focusOnObject(FoxDenController.Force);
				UILockerController.Force.Lock(LevelupUIController.Force);
			}
		}

		private void cameraFocusedOnFoxDen()
		{
			GameEvents.Camera[CameraEventType.Focused] -= cameraFocusedOnFoxDen;
			TutorialArrowUIController.Force.display(FoxDenController.Force);
			displaySpeechBalloon(FoxController, "buble_looking_for_prince");
		}

		/// <summary>
		/// Restores the plain planet camera context, hides the hints, unlocks, and calls
		/// onClick(null) on the fox quest owner's icon as if the player had tapped it.
		/// </summary>
		public void foxTapped()
		{
			GesturesContextManager.replaceContext(CameraPlanetViewGesturesContext);
			TutorialSpeechBalloonUIController.Force.hide();
			TutorialArrowUIController.Force.hide();
			UILockerController.Force.Unlock();
			QuestOwnersListUIController.Force.getIconByOwner("qo_fox").onClick(null);
		}

		/// <summary>
		/// Removing before adding keeps a single subscription, because this is reached both from
		/// waitForFirstFoxQuest and from run().
		/// </summary>
		private void waitForBuyVolcanoFoxQuest()
		{
			GameEvents.Quests[QuestsEventType.Story] -= waitForBuyVolcanoFoxQuestStoryHandler;
			GameEvents.Quests[QuestsEventType.Story] += waitForBuyVolcanoFoxQuestStoryHandler;
		}

		/// <summary>
		/// On foxVolcano it only moves the camera to the fox den; no Focused handler is attached
		/// here.
		/// </summary>
		private void waitForBuyVolcanoFoxQuestStoryHandler(string questId)
		{
			if (questId == "foxVolcano")
			{
				GameEvents.Quests[QuestsEventType.Story] -= waitForBuyVolcanoFoxQuestStoryHandler;
				CameraPlanetView.focusOnObject(FoxDenController.Force);
			}
		}

		/// <summary>
		/// Clears gestures, attaches the focus handler, moves the camera to the telescope and locks
		/// the UI until the arrow is shown.
		/// </summary>
		public void ScopeRewardCollected()
		{
			buildUp.force();

			GesturesContextManager.clearStack();
			GameEvents.Camera[CameraEventType.Focused] += cameraFocusedOnScope;
			CameraPlanetView.focusOnObject(telescopeController);
			UILockerController.Force.Lock();
		}

		/// <summary>
		/// Pushes the scope gesture context on top of the stack once the arrow is shown over the
		/// telescope.
		/// </summary>
		private void cameraFocusedOnScope()
		{
			GameEvents.Camera[CameraEventType.Focused] -= cameraFocusedOnScope;
			TutorialArrowUIController.Force.display(telescopeController);
			GesturesContextManager.pushContext(TutorialScopeGestureContext);
		}

		/// <summary>
		/// The flag is set before display so the telescope dialog opens with its first-time quests
		/// button. The foxScope quest is completed only if the fox owner has it, checked with
		/// TryGetValue.
		/// </summary>
		public void ScopeFirstTimeTapped()
		{
			GesturesContextManager.replaceContext(CameraPlanetViewGesturesContext);
			TelescopeUIController.Force.useFirstTimeQuestsButton = true;
			TelescopeUIController.Force.display();
			Models.QuestModel testViewModel;
			if(UserController.Force.Model.getQuestOwnerByKind(FoxController.QuestOwnerKind).Quests.TryGetValue("foxScope", out testViewModel)){
				new QuestCompleteRequest().run(testViewModel);
			}
			TutorialArrowUIController.Force.hide();
			UILockerController.Force.Unlock();
		}

		/// <summary>
		/// Runs once the prince has landed. It records the zoom stage, shows the first rose's
		/// speech and its gesture context, then locks the UI.
		/// </summary>
		private void initialCameraPlanetViewEnterHandler()
		{
			// This handler is subscribed to both Moved and Prince Arrived, so it removes itself
			// from both to run only once.
			GameEvents.Camera[CameraEventType.Moved] -= initialCameraPlanetViewEnterHandler;
			GameEvents.Prince[PrinceEventType.Arrived] -= initialCameraPlanetViewEnterHandler;
			GesturesContextManager.clearStack();
			UserController.Force.stageComplete("a_zoom_done");
			displayRaRoseSpeech();
			UILockerController.Force.Lock();
		}

		/// <summary>
		/// True only when this component is active and enabled and the saved stage appears in
		/// Stages.TutorialStages. Array.IndexOf returns -1 for a stage not in the list, including
		/// null, which gives false.
		/// </summary>
		public bool ShouldRun
		{
			get
			{
				string userStage = IoCContainer.Resolve<Controllers.UserController>().Model.Stage;
				int userStageNumber = Array.IndexOf(Models.Stages.TutorialStages, userStage);
				return isActiveAndEnabled && userStageNumber >= 0;
			}
		}

		/// <summary>
		/// First step of the new-user intro: on the next camera move it removes itself, clears
		/// gestures and locks the UI.
		/// </summary>
		private void prestartPrinceFall()
		{
			GameEvents.Camera[CameraEventType.Moved] -= prestartPrinceFall;
			GesturesContextManager.clearStack();
			UILockerController.Force.Lock();
		}

		/// <summary>
		/// Places the prince three cells up and one cell left of the rose in the same location. For
		/// example, a rose at (5, 5) gives a fall target of (4, 8). He starts at that cell's world
		/// position, is raised 0.06 along his local Y axis, and gets fall settings before
		/// FallToPosition.
		/// </summary>
		private void startPrinceFall()
		{
			GameEvents.Camera[CameraEventType.Moved] -= startPrinceFall;
			var roseController = IoCContainer.Resolve<Controllers.RoseController>();
			var fallPosition = new Position(roseController.Model.Position.X - 1, roseController.Model.Position.Y + 3, roseController.Model.Position.Location);
			var location = WorldController.getLocation(fallPosition.Location);
			princeController.transform.position = location.transform.TransformPoint(grid[fallPosition.X, fallPosition.Y].Position);
			princeController.transform.Translate(0.0f, 0.06f, 0.0f);
			princeController.PrinceSettings = PrinceSettings.create(0.001f, true);
			princeController.FallToPosition(fallPosition);
		}

		/// <summary>
		/// The global event handlers are removed one by one by name. The dialog and UI locker
		/// events are emptied with cleanAllListeners instead, which also drops the dialog handlers
		/// left attached by the lock-on-icon steps.
		/// </summary>
		public void unsubscribeAllListeners()
		{
			GameEvents.Quests[QuestsEventType.Modified] -= plantSeedbeds_questModifiedHandler;
			GameEvents.Quests[QuestsEventType.Story] -= waitForFirstFoxQuestQuestStoryHandler;
			GameEvents.Quests[QuestsEventType.Story] -= waitForBuyVolcanoFoxQuestStoryHandler;
			GameEvents.Camera[CameraEventType.Moved] -= prestartPrinceFall;
			GameEvents.Camera[CameraEventType.Moved] -= startPrinceFall;
			GameEvents.Prince[PrinceEventType.Arrived] -= initialCameraPlanetViewEnterHandler;
			StoryUIController.Force.Events[DialogEventType.Opened].cleanAllListeners();
			StoryUIController.Force.Events[DialogEventType.Closed].cleanAllListeners();
			QuestOwnerUIController.Force.Events[DialogEventType.Opened].cleanAllListeners();
			QuestOwnerUIController.Force.Events[DialogEventType.Closed].cleanAllListeners();
			ShopUIController.Force._Events[DialogEventType.Opened].cleanAllListeners();
			ShopUIController.Force._Events[DialogEventType.Closed].cleanAllListeners();
			UILockerController.Force.Events[UILockerEventType.LockedTap].cleanAllListeners();
		}

		/// <summary>
		/// Keeps IoCContainer.BuildUp to a single call across repeated run() calls.
		/// </summary>
		private bool wasBuildUp;
		/// <summary>
		/// The reset comes before the resume. Listeners are removed, lazy handles invalidated and
		/// pending delayed steps stopped, so nothing from an earlier run reacts to this one. Hints
		/// and dialogs are hidden, the gesture stack cleared and camera rotations reset to
		/// identity. Moved is fired before the prince-fall handlers are attached, so this fire does
		/// not trigger them.
		/// </summary>
		public void run()
		{
			if (!wasBuildUp)
			{
				IoCContainer.BuildUp(this);
				wasBuildUp = true;
			}

			unsubscribeAllListeners();

			UserController.invalidate();
			RaRoseController.invalidate();
			FoxDenController.invalidate();
			RaWandController.invalidate();
			RoseController.invalidate();
			PrinceHouseThornController.invalidate();
			PrinceHouseController.invalidate();
			StorageController.invalidate();
			StopAllCoroutines();
			TutorialArrowUIController.Force.hide();
			TutorialHandUIController.Force.hide();
			StoryUIController.Force.hide();
			QuestOwnerUIController.Force.hide();
			ShopUIController.Force.hide();
			ShopUIController.Force.hide();
			GesturesContextManager.clearStack();
			CameraSpaceView.transform.rotation = CameraPlanetView.XAxisRotator.rotation = CameraPlanetView.transform.rotation = Quaternion.identity;
			GameEvents.Camera[CameraEventType.Moved].fire();
			string currentStage = UserController.Force.Model.Stage;
			UILockerController.Force.Events[UILockerEventType.LockedTap].cleanAllListeners();
			// Every branch below starts with the UI fully locked. A stage not listed here stays
			// locked with no step scheduled.
			UILockerController.Force.Lock();

			// New user or zoom already done: the intro is replayed. Remove-then-add keeps one copy
			// of each handler. The prince is hidden and gestures are turned off until
			// focusOnRaRose runs half a second later. Camera moves then set off the fall, and the
			// prince's arrival calls initialCameraPlanetViewEnterHandler.
			if (currentStage == "t_new_user" || currentStage == "a_zoom_done")
			{
				GameEvents.Camera[CameraEventType.Moved] -= prestartPrinceFall;
				GameEvents.Camera[CameraEventType.Moved] += prestartPrinceFall;
				GameEvents.Camera[CameraEventType.Moved] -= startPrinceFall;
				GameEvents.Camera[CameraEventType.Moved] += startPrinceFall;
				GameEvents.Prince[PrinceEventType.Arrived] -= initialCameraPlanetViewEnterHandler;
				GameEvents.Prince[PrinceEventType.Arrived] += initialCameraPlanetViewEnterHandler;
				princeController.setRenderersEnabled(false);
				GesturesBankController.disableAllGestures();
				runActionWithDelay(focusOnRaRose, 0.5f);
			}
			else
			{
				// Every later stage starts by jumping the camera animator straight to planet view.
				// Each resume step is then delayed two frames.
				Camera.main.GetComponent<Animator>().SetTrigger(CameraAnimatorParams.ForceToPlanetViewParam);

				if (currentStage == "a_buble_help_tap" || currentStage == "a_rose_plant_me_ok" || currentStage == "a_rose_ruins_tap")
				{
					// T is given as Action, so focusOnBlRose receives the focus callback as its
					// argument after two frames.
					runActionWithDelay<Action>(focusOnBlRose, tutorialArrowOverBlRose, 2);
				}
				else if (currentStage == "a_rose_planted" || currentStage == "a_buble_look_wand_tap")
				{
					runActionWithDelay<Action>(focusOnBlRose, displayBlRoseSpeechBalloon, 2);
				}
				else if (currentStage == "a_rose_take_wand_ok")
				{
					runActionWithDelay(focusOnRaWand, 2);
				}
				else if (currentStage == "a_ra_wand_collected" ||
						 currentStage == "b_thorn_ruins_tap" ||
						 currentStage == "b_cut_help_closed" ||
						 currentStage == "b_thorn_ruins_cut1" ||
						 currentStage == "b_thorn_ruins_cut2" ||
						 currentStage == "b_thorn_ruins_cut3")
				{
					runActionWithDelay(focusOnPrinceHouseThorn, 2);
				}
				else if (currentStage == "b_thorn_ruins_cut4" ||
						 currentStage == "b_house_ruins_tap")
				{
					// Resuming here always takes the arrow path (byTap false), so the player has
					// to tap the house again.
					runActionWithDelay(focusOnPrinceHouseRuins, false, 2);
				}
				else if (currentStage == "b_house_building_start" ||
						 currentStage == "b_house_finished")
				{
					runActionWithDelay(focusOnPrinceHouseRuins, false, 2);
				}
				else if (currentStage == "b_house_reward_collected" ||
						 currentStage == "b_lvl_up_closed" ||
						 currentStage == "b_rose_qo_tap" ||
						 currentStage == "b_buildstorage_story_ok" ||
						 currentStage == "b_buildstorage_help_tap")
				{
					runActionWithDelay(lockOnRoseQuestOwnerIconForBuySeedbedsQuest, 2);
				}
				else if (currentStage == "b_buyseedbed_story_ok")
				{
					// Reset to zero so the first hint targets TutorialHintPosition[0].
					boughtSeedbeds = 0;
					runActionWithDelay(lockOnRoseQuestOwnerIconForBuySeedbedsQuest, 2);
				}
				else if (currentStage == "b_seedbed_bought1" || currentStage == "b_seedbed_bought2")
				{
					// Maps the saved stage back to the count: b_seedbed_bought1 gives 1 and
					// b_seedbed_bought2 gives 2, so the next accept and hint continue from there.
					boughtSeedbeds = currentStage == "b_seedbed_bought1" ? 1 : 2;
					runActionWithDelay(displayShopOnSeedbedsTab, 2);
				}
				else if (currentStage == "b_seedbed_bought3" || currentStage == "b_buyseedbed_reward_collected")
				{
					runActionWithDelay(lockOnRoseQuestOwnerIconForFirstWheatStory, 2);
				}
				else if (currentStage == "b_firstwheat_story_ok" ||
						 currentStage == "b_plant_help_closed" ||
						 currentStage == "b_wheat_planted1" ||
						 currentStage == "b_wheat_planted2")
				{
					runActionWithDelay(suggestNextSeedbedToPlant, 2);
				}
				else if (currentStage == "b_wheat_planted3")
				{
					runActionWithDelay(displayHarvestTutorial, 2);
				}
				else if (currentStage == "b_harvest_help_closed" || 
						 currentStage == "b_wheat_harvested1" ||
						 currentStage == "b_wheat_harvested2" ||
						 currentStage == "b_wheat_harvested3" ||
						 currentStage == "b_firstwheat_reward_collected" ||
						 currentStage == "b_firstorders_story_ok" ||
						 currentStage == "b_firstorders_story_reward_collected")
				{
					// Called immediately, without the two-frame delay; it only unlocks and
					// attaches quest handlers.
					waitForFirstFoxQuest();
				}
				else if (currentStage == "c_lvl_up_3_closed" ||
						 currentStage == "c_hello_fox_story_ok" ||
						 currentStage == "c_hello_fox_reward_collected" ||
						 currentStage == "c_fox_eggs_reward_collected")
				{
					// Fox stages past helloFox only need the foxVolcano listener, with the UI
					// unlocked.
					UILockerController.Force.Unlock();
					waitForBuyVolcanoFoxQuest();
				}
				else if (currentStage == "c_fox_scrambled_eggs_reward_collected")
				{
					// The telescope step resumes only when a telescope exists in Rewarded or Idle
					// state; an Idle one first hands its next tap to the tutorial. The early
					// return keeps the UI locked for ScopeRewardCollected. With no telescope, or
					// in any other state, the UI is simply unlocked.
					if(telescopeController != null)
					{
						if(telescopeController.Model.State == BuildingState.Rewarded || telescopeController.Model.State == BuildingState.Idle)
						{
							if(telescopeController.Model.State == BuildingState.Idle)
							{
								(telescopeController.Interactor as TelescopeController.TelescopeInteractor).enableDelegateNextTapToTutorial(); 
							}
							runActionWithDelay(ScopeRewardCollected, 2);
							return;
						}
					}
					UILockerController.Force.Unlock();
				}
			}
		}
	}
}
