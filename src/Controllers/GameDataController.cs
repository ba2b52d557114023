/*
 * Runs the load and rebuild cycle for game data. loadGameData disables purchases, clears tutorial
 * listeners and the gesture stack, shows loading progress and starts a GameDataRequest on the next
 * frame. gameDataHandler then rebuilds parsers, controllers and repositories over two frames from
 * the server's user, map, dictionary and time. The rebuild ends by choosing the intro movie path,
 * the tutorial or the normal camera, and then re-enables purchases. Once loadGameData has run,
 * each return from pause reloads everything, unless missOnceAppResume skips that one resume.
 */
using Events;
using Models;
using System;
using TimeProvider = Models.TimeProvider;
using System.Collections;
using proto.model;
using proto.game.family_0005.packet_0005_02;
using Lazy;
using UIControllers;

namespace Controllers
{
	public class GameDataController : LoggableBehaviour
	{
		protected CameraManager cameraManager { get { return _cameraManager.Force; } }
		private LazyDependency<CameraManager> _cameraManager = new LazyDependency<CameraManager>();
		protected PrinceCamera.CameraPlanetViewGesturesContext cameraPlanetViewGesturesContext { get { return _cameraPlanetViewGesturesContext.Force; } }
		private LazyDependency<PrinceCamera.CameraPlanetViewGesturesContext> _cameraPlanetViewGesturesContext = new LazyDependency<PrinceCamera.CameraPlanetViewGesturesContext>();
		protected ResourceHeapsController resourceHeapsController { get { return _resourceHeapsController.Force; } }
		private LazyDependency<ResourceHeapsController> _resourceHeapsController = new LazyDependency<ResourceHeapsController>();
		protected UIControllers.FallingResourceHeap.FallingResourceHeapUIController fallingResourceHeapUIController { get { return _fallingResourceHeapUIController.Force; } }
		private LazyDependency<UIControllers.FallingResourceHeap.FallingResourceHeapUIController> _fallingResourceHeapUIController = new LazyDependency<UIControllers.FallingResourceHeap.FallingResourceHeapUIController>();
		protected UIControllers.LoadingScreenUIController loadingScreenUIController { get { return _loadingScreenUIController.Force; } }
		private LazyDependency<UIControllers.LoadingScreenUIController> _loadingScreenUIController = new LazyDependency<UIControllers.LoadingScreenUIController>();
		protected UIControllers.ScreenUIController screenUIController { get { return _screenUIController.Force; } }
		private LazyDependency<UIControllers.ScreenUIController> _screenUIController = new LazyDependency<UIControllers.ScreenUIController>();
		protected PurchaserController purchaserController { get { return _purchaserController.Force; } }
		private LazyDependency<PurchaserController> _purchaserController = new LazyDependency<PurchaserController>();
		protected GrowthGarbageController growthGarbageController { get { return _growthGarbageController.Force; } }
		private LazyDependency<GrowthGarbageController> _growthGarbageController = new LazyDependency<GrowthGarbageController>();
		protected FallStardustsController fallStardustsController { get { return _fallStardustsController.Force; } }
		private LazyDependency<FallStardustsController> _fallStardustsController = new LazyDependency<FallStardustsController>();
		protected FoxController foxController { get { return _foxController.Force; } }
		private LazyDependency<FoxController> _foxController = new LazyDependency<FoxController>();
		protected TutorialController tutorialController { get { return _tutorialController.Force; } }
		private LazyDependency<TutorialController> _tutorialController = new LazyDependency<TutorialController>();
		protected PrinceController princeController { get { return _princeController.Force; } }
		private LazyDependency<PrinceController> _princeController = new LazyDependency<PrinceController>();
		protected PrinceCamera.CameraSpaceViewGesturesContext cameraSpaceViewGesturesContext { get { return _cameraSpaceViewGesturesContext.Force; } }
		private LazyDependency<PrinceCamera.CameraSpaceViewGesturesContext> _cameraSpaceViewGesturesContext = new LazyDependency<PrinceCamera.CameraSpaceViewGesturesContext>();
		protected WorldController worldController { get { return _worldController.Force; } }
		private LazyDependency<WorldController> _worldController = new LazyDependency<WorldController>();
		protected IFriendsRepository friendsRepository { get { return _friendsRepository.Force; } }
		private LazyDependency<IFriendsRepository> _friendsRepository = new LazyDependency<IFriendsRepository>();
		protected ForegroundUIView foregroundUIView { get { return _foregroundUIView.Force; } }
		private LazyDependency<ForegroundUIView> _foregroundUIView = new LazyDependency<ForegroundUIView>();
		protected FriendsController friendsController { get { return _friendsController.Force; } }
		private LazyDependency<FriendsController> _friendsController = new LazyDependency<FriendsController>();
		protected UIControllers.ExceptionsConsoleUIController exceptionsConsoleUIController { get { return _exceptionsConsoleUIController.Force; } }
		private LazyDependency<UIControllers.ExceptionsConsoleUIController> _exceptionsConsoleUIController = new LazyDependency<UIControllers.ExceptionsConsoleUIController>();
		protected IntroMovieLoader introMovieLoader { get { return _introMovieLoader.Force; } }
		private LazyDependency<IntroMovieLoader> _introMovieLoader = new LazyDependency<IntroMovieLoader>();
		protected ISettingsManager settingsManager { get { return _settingsManager.Force; } }
		private LazyDependency<ISettingsManager> _settingsManager = new LazyDependency<ISettingsManager>();

		/// <summary>
		/// Set by the first loadGameData and never cleared here, so from then on every resume that
		/// is not skipped reloads the data.
		/// </summary>
		private bool shouldReloadOnResume = false;
		/// <summary>
		/// When true, the next resume only clears the flag and does not reload; loadGameData also
		/// clears it.
		/// </summary>
		public bool missOnceAppResume = false;

		protected override void Awake() {
			base.Awake();
			IoC.IoCContainer.RegisterInstance<GameDataController>(this);
			this.Loggable = false;
		}
	
		/// <summary>
		/// Both handlers are removed before being added, so a repeated load does not attach them
		/// twice. The loaded state is then shown with hideOnTap false, which
		/// introMovieFinishedHandler sets back to true before hiding.
		/// </summary>
		private void introMovieLoadedHandler()
		{
			loadingScreenUIController.Events [ LoadingScreenEventType.Tapped ] -= onLoadingScreenTapped;
			GameEvents.IntroMovie [ IntroMovieEventType.Finished ] -= introMovieFinishedHandler;
			
			loadingScreenUIController.Events [ LoadingScreenEventType.Tapped ] += onLoadingScreenTapped;
			GameEvents.IntroMovie [ IntroMovieEventType.Finished ] += introMovieFinishedHandler;
			
			loadingScreenUIController.loaded(hideOnTap: false);
		}

		private void onLoadingScreenTapped()
		{
			// Taps before the loaded state are ignored and leave the handler attached; the first
			// tap in the loaded state detaches it and activates the intro scene.
			if (!this.loadingScreenUIController.isLoadedState()) {
				return;
			}
			this.loadingScreenUIController.Events[LoadingScreenEventType.Tapped] -= this.onLoadingScreenTapped;
			this.introMovieLoader.activateScene();
		}

		/// <summary>
		/// Detaches both handlers so this sequence runs once. It stores introFinished so later
		/// loads take the tap-to-start path at the settings check instead of the movie.
		/// </summary>
		private void introMovieFinishedHandler()
		{
			GameEvents.IntroMovie [ IntroMovieEventType.Finished ] -= introMovieFinishedHandler;
			loadingScreenUIController.Events [ LoadingScreenEventType.Tapped ] -= onLoadingScreenTapped;
			
			introMovieLoader.unload();
			
			loadingScreenUIController.hideOnTap = true;
			loadingScreenUIController.hide();

			SettingsModel settings = settingsManager.getSettings();
			settings.introFinished = true;
			settingsManager.saveSettings(settings);

			startWorldLogic();
		}
		
		/// <summary>
		/// Shared end of both intro paths: forces the space view, then runs the tutorial.
		/// </summary>
		private void startWorldLogic()
		{
			cameraManager.forceSpaceView();
			tutorialController.run();
		}
		
		/// <summary>
		/// One-shot handler that detaches itself on the first tap.
		/// </summary>
		private void onAlreadyFinishedIntro_LoadingScreenTapped()
		{
			loadingScreenUIController.Events [ LoadingScreenEventType.Tapped ] -= onAlreadyFinishedIntro_LoadingScreenTapped;
		
			startWorldLogic();
		}

		private IEnumerator loadGameDataCoroutine(bool needDict = true)
		{
			// Yields one frame, so the request starts on the frame after loadGameData rather than
			// inside it.
			yield return null;

			GameDataRequest request = new GameDataRequest();
			request.run(needDict);
		}

		public void loadGameData(bool needDict = true)
		{
			// Purchases stay disabled until handleGameDataCoroutine finishes and calls
			// SetReady(true).
			IoC.IoCContainer.Resolve<PurchaserController>().SetReady(false);
			tutorialController.unsubscribeAllListeners();
			// Any pending purchase arrangement is refused before the gesture stack is cleared and
			// all gestures are re-enabled.
			IoC.IoCContainer.Resolve<ObjectPurchaseArrangementGestureContext>().arrangementRefused();
			IoC.IoCContainer.Resolve<GesturesContextManager>().clearStack();
			IoC.IoCContainer.Resolve<GesturesBankController>().enableAllGestures();
			princeController.fullReset();

			// An intro movie left over from an earlier load is unloaded first.
			if (introMovieLoader.isLoaded()) {
				introMovieLoader.unload();
			}

			loadingScreenUIController.loading(0.990f);
			StartCoroutine(loadGameDataCoroutine(needDict));
			shouldReloadOnResume = true;
			missOnceAppResume = false;
		}

		private IEnumerator handleGameDataCoroutine(PUser me, PUmap map, PDict dict, double serverTime)
		{
			IoC.IoCContainer.Resolve<UIControllers.QuestRewardUIController>().setForcedComplete(true);
			
			GameEvents.Special[SpecialEventType.Reload].fire();
			IoC.IoCContainer.RegisterInstance<IObjectControllersFactory>(new ObjectControllersFactory());
			
			IoC.IoCContainer.RegisterInstance<GesturesContext, PrinceCamera.CameraPlanetViewGesturesContext>(cameraPlanetViewGesturesContext, "Camera Planet View Gesture Context");
	
			// With no dict, the parser registered by an earlier load is reused, so a load without
			// a dict depends on one that came before.
			PrinceProtoPDictParser pdictParser = null;
			if (dict != null) {
				pdictParser = new PrinceProtoPDictParser(dict);
				pdictParser.parseDirectory();
				IoC.IoCContainer.RegisterInstance<PrinceProtoPDictParser>(pdictParser);
			} else {
				pdictParser = IoC.IoCContainer.Resolve<PrinceProtoPDictParser>();
			}

			// Restores the default system cursor.
			UnityEngine.Cursor.SetCursor(null, UnityEngine.Vector2.zero, UnityEngine.CursorMode.Auto);
			//resume input 
			princeController.enable();
			princeController.reset();
			resourceHeapsController.reset();
			fallingResourceHeapUIController.reset();
			// Hides every IEmbracingUIController found under the screen UI.
			Array.ForEach(screenUIController.GetComponentsInChildren<UIControllers.IEmbracingUIController>(), (embracingUI) => {
				embracingUI.hide();
			});
			friendsController.reset();

			// Registers a TimeProvider built from the server time for this session.
			IoC.IoCContainer.RegisterInstance<ITimeProvider, TimeProvider>(new TimeProvider(serverTime));

			IoC.IoCContainer.Resolve<UIControllers.CollectAllStardustsButtonUIController>().reset();
			IoC.IoCContainer.Resolve<UIControllers.OrdersButtonUIController>().Clear();

			PrinceProtoUMapParser pmapParser = new PrinceProtoUMapParser(map);
			pmapParser.parse();

			// Inactive expansions are parsed after the map.
			pdictParser.parseInactiveExpansions();

			WarehouseStateController warehouseStateController = null;
			// Resolve or create: if Resolve throws, a new instance is made and registered, so
			// later loads reuse the same object.
			try {
				warehouseStateController = IoC.IoCContainer.Resolve<WarehouseStateController>();
			} catch(Exception e) {
				warehouseStateController = new WarehouseStateController();
				IoC.IoCContainer.RegisterInstance<WarehouseStateController>(warehouseStateController);
			}

			UserController userController = null;
			try {
				userController = IoC.IoCContainer.Resolve<UserController>();
			} catch(Exception e) {
				userController = new UserController();
				IoC.IoCContainer.RegisterInstance<UserController>(userController);
			}

			warehouseStateController.initialize();
			userController.initialize(me);

			IGiftsRepository giftsRepository = IoC.IoCContainer.Resolve<IGiftsRepository>();
			// Gifts are set up only when a fresh dict arrived and the repository is a
			// GiftsProtoRepository.
			if (dict != null && giftsRepository is GiftsProtoRepository) {
				(giftsRepository as GiftsProtoRepository).initialize(me, dict.references_info);
			}
			
			// The warehouse state is initialized a second time, after the user model is built,
			// then filled item by item from the model's warehouse enumerator.
			warehouseStateController.initialize();
			var enumerator = userController.Model.WarehouseEnumerator;
			while(enumerator.MoveNext()) {
				warehouseStateController.store(enumerator.Current);
			}

			// References are parsed only after the warehouse has been filled.
			pdictParser.parseReferences();

			friendsRepository.requestFriends();

			fallStardustsController.LastTime = me.stardust_last_time;

			// updateSkipNegativeTimeDelta runs before NearestGrowTime takes the map value.
			growthGarbageController.updateSkipNegativeTimeDelta();
			growthGarbageController.NearestGrowTime = map.nearest_garbage_grow_time;

			LocalNotificationsController localNotificationsController = IoC.IoCContainer.Resolve<LocalNotificationsController>();
			localNotificationsController.Init();

			OrdersNotificationsController ordersNotificationsController = IoC.IoCContainer.Resolve<OrdersNotificationsController>();
			ordersNotificationsController.Init();

			IoC.IoCContainer.Resolve<Shop.Notifications.ShopNewItemsNotificationController>().init();
			
			// Everything below runs on the next frame.
			yield return null;
			
			IoC.IoCContainer.Resolve<UIControllers.ExitUIController>().hide();
			worldController.refreshVisibleLocations();
			worldController.refreshLookAtCameraItems(); //вызывать после того как все земли созданы
			princeController.place(new Position(17, 17, 0));
			foxController.toggle();

			foregroundUIView.viewModel = new ForegroundUIViewModel(ForegroundUIViewState.Home);

			UIControllers.LoadingScreenUIController loadingScreenUIController = IoC.IoCContainer.Resolve<UIControllers.LoadingScreenUIController>();
			// The progress bar is set to full, and the loaded state is shown without hiding on
			// tap.
			loadingScreenUIController.Progressbar.Percentage = 1f;
			loadingScreenUIController.loaded(hideOnTap: false);
			
			// A tutorial at stage t_new_user or a_zoom_done takes the intro path. A tutorial at
			// any other stage hides the loading screen and runs at once. With no tutorial, the
			// screen is hidden and the camera is initialized.
			if (tutorialController.ShouldRun) {
				if (userController.Model.Stage == "t_new_user" || userController.Model.Stage == "a_zoom_done" ) {
					
					// Puts the screen back into the loading state until the intro path below
					// reaches loaded.
					loadingScreenUIController.loading(0.990f);
					
					SettingsModel settingsModel = settingsManager.getSettings();
					// Intro already watched: the next tap on the loading screen starts the world
					// logic.
					if (settingsModel.introFinished)
					{
						loadingScreenUIController.Events [ LoadingScreenEventType.Tapped ] -= onAlreadyFinishedIntro_LoadingScreenTapped;
						loadingScreenUIController.Events [ LoadingScreenEventType.Tapped ] += onAlreadyFinishedIntro_LoadingScreenTapped;
						
						loadingScreenUIController.loaded(hideOnTap: true);
					}
					else
					{
						if (introMovieLoader.isLoading)
						{
							
						}
						else if (introMovieLoader.isValid())
						{
							loadingScreenUIController.loaded(hideOnTap: false);
						}
						else
						{
							// Loads the intro without activating it; introMovieLoadedHandler then
							// lets a tap activate it.
							introMovieLoader.startLoad(allowSceneActivation: false, onLoadedCallback: introMovieLoadedHandler);
						}
					}
				} else {
					loadingScreenUIController.hide();
					tutorialController.run();
				}
			} else {
				loadingScreenUIController.hide();
				cameraManager.initializeCamera();
			}

			//accept puchases
			purchaserController.SetReady(true);

			// Debug builds print the app version and the user id to the exceptions console.
			if (UnityEngine.Debug.isDebugBuild) {
				exceptionsConsoleUIController.addText(UnityEngine.Application.version);
				exceptionsConsoleUIController.addText(userController.Model.Id);
			}
			
			IoC.IoCContainer.Resolve<UIControllers.WarehouseCapacityUIController>().refreshForceVisible();
		}

		public void gameDataHandler(PUser me, PUmap map, PDict dict, double serverTime)
		{			
			// Entry point for received game data; the rebuild runs as a coroutine across two
			// frames.
			StartCoroutine( handleGameDataCoroutine(me, map, dict, serverTime) );
		}
		
		/// <summary>
		/// Unity calls this with true when the app pauses and with false when it resumes.
		/// </summary>
		private void OnApplicationPause(bool pauseStatus)
		{
			if (pauseStatus)
			{
				onAppPause();
			}
			else
			{
				onAppResume();
			}
		}
		
		private void onAppPause()
		{
		}
		
		private void onAppResume()
		{
			// A set flag swallows exactly one resume.
			if(missOnceAppResume) {
				missOnceAppResume = false;
				return;
			}

			if(shouldReloadOnResume) {
				loadGameData();
			}
		}
	}
}
