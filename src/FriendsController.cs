/*
 * Runs the friends feature: the button badge, the friends list, and visits to a friend's planet.
 * The repository's OnGotFriends event is routed to either the button listener or the list
 * listener, depending on whether the list is open, and onFriendsButtonClick swaps the two. A visit
 * shows the loading screen and sends VisitFriendRequest. VisitFriendResponse then loads the
 * friend's map, sets currentFriend and refreshes the list mode. Friend actions go to the
 * repository, credit one stardust each, and redraw the counter, the row and the header.
 */
using System;
using System.Collections.Generic;
using Controllers;
using Lazy;
using proto.game.family_0050;
using UIControllers;
using UnityEngine;
using Utils;
using IoC;

public class FriendsController : LoggableBehaviour
{
	public FriendsButtonView buttonView;
	public FriendsListView view;
	public FriendsListHeaderView headerView;
	public FriendNextButtonView nextButtonView;

	private LazyDependency<ISocialNetworksManager> _socialNetworksManager = new LazyDependency<ISocialNetworksManager>();
	protected ISocialNetworksManager socialNetworksManager{get{return _socialNetworksManager.Force;}}
	private LazyDependency<FriendStardustIncomePool> _friendStardustIncomePool = new LazyDependency<FriendStardustIncomePool>();
	protected FriendStardustIncomePool friendStardustIncomePool{get{return _friendStardustIncomePool.Force;}}
	private LazyDependency<FriendActionCounterView> _friendActionCounterView = new LazyDependency<FriendActionCounterView>();
	protected FriendActionCounterView friendActionCounterView{get{return _friendActionCounterView.Force;}}
	private LazyDependency<UserController> _userController = new LazyDependency<UserController>(true);
	protected UserController userController{get{return _userController.Force;}}
	private LazyDependency<FlyingMessageController> _flyingMessageController = new LazyDependency<FlyingMessageController>();
	protected FlyingMessageController flyingMessageController{get{return _flyingMessageController.Force;}}
	private LazyDependency<IFriendsRepository> _friendsRepository = new LazyDependency<IFriendsRepository>();
	protected IFriendsRepository friendsRepository{get{return _friendsRepository.Force;}}
	private LazyDependency<GameDataController> _gameDataController = new LazyDependency<GameDataController>();
	protected GameDataController gameDataController{get{return _gameDataController.Force;}}
	private LazyDependency<LoadingScreenUIController> _loadingScreenUIController = new LazyDependency<LoadingScreenUIController>();
	protected LoadingScreenUIController loadingScreenUIController{get{return _loadingScreenUIController.Force;}}
	private LazyDependency<AuthorizationController> _authorizationController = new LazyDependency<AuthorizationController>();
	protected AuthorizationController authorizationController{get{return _authorizationController.Force;}}

	/// <summary>
	/// Set by VisitFriendResponse while a friend's planet is shown and cleared at home.
	/// selectListMode and onNextButtonClick read it.
	/// </summary>
	public Friend currentFriend{get;private set;}

	protected override void Awake()
	{
		base.Awake();
		// Shows the badge with a fixed starting value until a friends result replaces it.
		buttonView.viewModel = new FriendsButtonViewModel(true, 67);
	}

	void OnEnable()
	{
		// Only the button listener is attached here. The list listener is attached when the list
		// is opened.
		IoCContainer.RegisterInstance<FriendsController>(this);

		friendsRepository.OnGotFriends += friendsRepository_OnGotFriendsButtonListener;
		socialNetworksManager.OnLoginSuccess += socialNetworksManager_OnLoginSuccess;
	}

	/// <summary>
	/// A login requests friends at once if already authorized. Otherwise the refresh waits for the
	/// next onAuthorized.
	/// </summary>
	void socialNetworksManager_OnLoginSuccess(SocialNetwork socialNetwork, bool isNetworkAwaken)
	{
		if (authorizationController.isAuthorized())
		{
			refreshFriendsRepository();
		}
		else
		{
			// Removing before adding keeps at most one pending subscription, even if several
			// logins arrive before authorization.
			authorizationController.onAuthorized-=refreshFriendsRepository_onAuthorized;
			authorizationController.onAuthorized+=refreshFriendsRepository_onAuthorized;
		}
	}

	private void refreshFriendsRepository()
	{
		friendsRepository.invalidateCache();
		friendsRepository.requestFriends();
	}

	private void refreshFriendsRepository_onAuthorized()
	{
		// The handler unsubscribes itself, so the refresh runs once per wait.
		authorizationController.onAuthorized-=refreshFriendsRepository_onAuthorized;
		refreshFriendsRepository();
	}

	void OnDisable()
	{
		// Both listeners are removed because either one may be attached at this point. Removing an
		// absent handler has no effect.
		friendsRepository.OnGotFriends -= friendsRepository_OnGotFriendsButtonListener;
		friendsRepository.OnGotFriends -= friendsRepository_OnGotFriendsViewListener;
		socialNetworksManager.OnLoginSuccess -= socialNetworksManager_OnLoginSuccess;
	}
	
	private void refreshButtonCounter()
	{
		// Remaining visits: a limit of 5 with 2 used gives 3. The badge is hidden when the result
		// is zero or negative.
		int count = friendsRepository.visitsLimit - friendsRepository.visitsCount;
		buttonView.viewModel = new FriendsButtonViewModel(count>0, count);
	}
	
	private void friendsRepository_OnGotFriendsButtonListener(List<Friend> friends)
	{
		refreshButtonCounter();
	}

	private FriendsListHeaderViewModel getHeaderViewModel()
	{
		// Header text reads used/limit, e.g. "2/5".
		return new FriendsListHeaderViewModel(string.Format("{0}/{1}", friendsRepository.visitsCount, friendsRepository.visitsLimit));
	}

	private void friendsRepository_OnGotFriendsViewListener(List<Friend> friends)
	{
		// The button badge is hidden while the list is open.
		buttonView.viewModel = new FriendsButtonViewModel(false);
		view.display(new FriendsListViewModel(selectListMode(), friends.ConvertAll(friend => getFriendViewModel(friend)), getHeaderViewModel()));
	}

	private FriendsListFriendViewModel getFriendViewModel(Friend source)
	{
		// Only visitable friends show an action counter.
		return new FriendsListFriendViewModel(source.uid, friendsRepository.isVisitableFriend(source), source.actionsRest, source.level, source.avatarUrl);
	}

	/// <summary>
	/// Toggles the list. Closing swaps back to the button listener, hides the list and restores the
	/// badge. Opening attaches the list listener and requests friends, so the list appears when the
	/// repository raises OnGotFriends.
	/// </summary>
	public void onFriendsButtonClick()
	{
		if (view.isDisplayed)
		{
			friendsRepository.OnGotFriends-=friendsRepository_OnGotFriendsViewListener;
			friendsRepository.OnGotFriends+=friendsRepository_OnGotFriendsButtonListener;
		
			view.hide();
			refreshButtonCounter();
		}
		else
		{
			friendsRepository.OnGotFriends+=friendsRepository_OnGotFriendsViewListener;
			friendsRepository.OnGotFriends-=friendsRepository_OnGotFriendsButtonListener;
		
			friendsRepository.requestFriends();
		}
	}

	private void visitFriend(string uid)
	{
		loadingScreenUIController.Percentage = 0.99f;
		loadingScreenUIController.display();
		new VisitFriendRequest().run(uid);
	}

	/// <summary>
	/// Clicking the friend already being visited does nothing.
	/// </summary>
	public void onFriendViewClick(FriendsListFriendViewModel friendViewModel)
	{
		if (currentFriend==null || currentFriend.uid!=friendViewModel.uid)
		{
			visitFriend(friendViewModel.uid);
		}
	}

	/// <summary>
	/// Leaves a friend's planet by clearing currentFriend and reloading the user's own game data.
	/// </summary>
	public void onHomeButtonClick()
	{
		currentFriend = null;
		gameDataController.loadGameData(false);
	}
	
	/// <summary>
	/// A mock social service always yields MockNetwork. Otherwise the mode is Friends at home and
	/// CurrentFriend while visiting.
	/// </summary>
	private FriendsListViewMode selectListMode()
	{
		return socialNetworksManager.activeSocialNetworkService is MockSocialService?
				FriendsListViewMode.MockNetwork
				:
				currentFriend==null?
					FriendsListViewMode.Friends
					:
					FriendsListViewMode.CurrentFriend;
	}

	/// <summary>
	/// Changes only the mode of an open list. The rows and header stay as they are, because this
	/// model carries neither.
	/// </summary>
	public void refreshFriendsList()
	{
		if(view.isDisplayed)
		{
			view.viewModel = new FriendsListViewModel(selectListMode());
		}
	}

	/// <summary>
	/// Searches backwards from the current friend for a visitable one, and forwards only if none is
	/// found. For [A, B, C, D] with C current, B and then A are tried, then D. If currentFriend is
	/// absent, IndexOf gives -1, the backward search ends at once, and the forward search starts at
	/// index 0. If neither direction finds one, testIndex equals Count and no visit starts.
	/// </summary>
	public void onNextButtonClick()
	{
		List<Friend> friends = friendsRepository.getFriends();
		if (friends!=null)
		{
			int index = friends.IndexOf(currentFriend);
			
			int testIndex = index;
			while(--testIndex>=0 && !friendsRepository.isVisitableFriend(friends[testIndex]));

			if (testIndex<0)
			{
				testIndex = index;
				while(++testIndex<friends.Count && !friendsRepository.isVisitableFriend(friends[testIndex]));
				
			}

			// если нашлось -- юзаем
			if (testIndex<friends.Count)
			{
				visitFriend(friends[testIndex].uid);
			}
		}
	}

	public void onConnectButtonClick()
	{
		socialNetworksManager.login();
	}

	/// <summary>
	/// The next button is enabled only when more than one friend is visitable.
	/// </summary>
	private void refreshNextButton()
	{
		nextButtonView.viewModel = new FriendNextButtonViewModel(friendsRepository.getVisitableFriends().Count > 1);
	}

	/// <summary>
	/// Returns false with no side effects when the friend has no actions left. Otherwise the action
	/// goes to the repository, one stardust is credited, a flying message starts from a pooled
	/// income object, and the views are redrawn.
	/// </summary>
	public bool applyFriendAction(Friend friend, FriendAction friendAction)
	{
		if(friend.actionsRest==0)
		{
			return false;
		}

		friendsRepository.applyFriendAction(friendAction);

		userController.income(Models.Stardust.create(1),false,false);
		flyingMessageController.emit(friendStardustIncomePool.get().transform as RectTransform);

		refreshView(friend);
		return true;
	}
	
	/// <summary>
	/// Needs a non-null currentFriend, whose remaining actions are set to the repository's limit.
	/// </summary>
	private void resetCurrentFriendActions()
	{
		currentFriend.actionsRest = friendsRepository.actionsLimit;
	}
	
	/// <summary>
	/// Updates the action counter, the friend's row if it is listed, and the header.
	/// </summary>
	private void refreshView(Friend friend)
	{
		friendActionCounterView.viewModel = new FriendActionCounterViewModel(friend.actionsRest.ToString());

		FriendsListFriendView friendView = view.findFriendView(friend.uid);
		if(friendView != null)
		{
			friendView.viewModel = getFriendViewModel(friend);
		}
		view.headerView.viewModel = getHeaderViewModel();
	}

	/// <summary>
	/// After the repository reset, the current friend is reset and redrawn separately.
	/// </summary>
	public void resetFriendsActions()
	{
		friendsRepository.resetActions();
		if(currentFriend != null)
		{
			resetCurrentFriendActions();
			refreshView(currentFriend);
		}
	}

	public void reset()
	{
		currentFriend = null;
	}

	/// <summary>
	/// Sends the visit packet built from the friend's uid. The reply is handled by
	/// VisitFriendResponse.
	/// </summary>
	private class VisitFriendRequest:PrinceProtoGameRequest<Packet_0050_01,VisitFriendResponse>
	{
		public void run(string uid)
		{
			run(new Packet_0050_01(uid));
		}
	}

	private class VisitFriendResponse : PrinceProtoBaseResponse<Packet_0050_02>
	{
		private LazyDependency<CameraManager> _cameraManager = new LazyDependency<CameraManager>();
		protected CameraManager cameraManager{get{return _cameraManager.Force;}}
		private LazyDependency<FriendsController> _friendsController = new LazyDependency<FriendsController>();
		protected FriendsController friendsController{get{return _friendsController.Force;}}
		private LazyDependency<FriendActionCounterView> _friendActionCounterView = new LazyDependency<FriendActionCounterView>();
		protected FriendActionCounterView friendActionCounterView{get{return _friendActionCounterView.Force;}}
		private LazyDependency<CollectAllStardustsButtonUIController> _collectAllStardustsButtonUIController = new LazyDependency<CollectAllStardustsButtonUIController>();
		protected CollectAllStardustsButtonUIController collectAllStardustsButtonUIController{get{return _collectAllStardustsButtonUIController.Force;}}
		private LazyDependency<GesturesContextManager> _gesturesContextManager = new LazyDependency<GesturesContextManager>();
		protected GesturesContextManager gesturesContextManager{get{return _gesturesContextManager.Force;}}
		private LazyDependency<FriendPlanetViewGestureContext> _friendPlanetViewGestureContext = new LazyDependency<FriendPlanetViewGestureContext>();
		protected FriendPlanetViewGestureContext friendPlanetViewGestureContext{get{return _friendPlanetViewGestureContext.Force;}}
		private LazyDependency<LocalizationController> _localizationController = new LazyDependency<LocalizationController>();
		protected LocalizationController localizationController{get{return _localizationController.Force;}}
		private LazyDependency<FriendInfoView> _friendInfoView = new LazyDependency<FriendInfoView>();
		protected FriendInfoView friendInfoView{get{return _friendInfoView.Force;}}
		private LazyDependency<PrinceController> _princeController = new LazyDependency<PrinceController>();
		protected PrinceController princeController{get{return _princeController.Force;}}
		private LazyDependency<FoxController> _foxController = new LazyDependency<FoxController>();
		protected FoxController foxController{get{return _foxController.Force;}}
		private LazyDependency<PrinceProtoPDictParser> _princeProtoPDictParser = new LazyDependency<PrinceProtoPDictParser>();
		protected PrinceProtoPDictParser princeProtoPDictParser{get{return _princeProtoPDictParser.Force;}}
		private LazyDependency<ForegroundUIView> _foregroundUIView = new LazyDependency<ForegroundUIView>();
		protected ForegroundUIView foregroundUIView{get{return _foregroundUIView.Force;}}
		private LazyDependency<LoadingScreenUIController> _loadingScreenUIController = new LazyDependency<LoadingScreenUIController>();
		protected LoadingScreenUIController loadingScreenUIController{get{return _loadingScreenUIController.Force;}}
		private LazyDependency<IFriendsRepository> _friendsRepository = new LazyDependency<IFriendsRepository>();
		protected IFriendsRepository friendsRepository{get{return _friendsRepository.Force;}}

		/// <summary>
		/// The friend gesture context and the friend object factory are registered before the map
		/// is parsed. currentFriend is set before refreshFriendsList, so the list switches to
		/// CurrentFriend mode. If the friend id is not in the repository, the info panel and
		/// currentFriend keep their old values.
		/// </summary>
		protected override void handlePacket(Packet_0050_02 packet)
		{
			IoCContainer.RegisterInstance<GesturesContext, FriendPlanetViewGestureContext>(friendPlanetViewGestureContext, "Camera Planet View Gesture Context");
			IoCContainer.RegisterInstance<IObjectControllersFactory>(new FriendObjectControllersFactory());

			new PrinceProtoUMapParser(packet.friend_map).parse();
			princeProtoPDictParser.parseInactiveExpansions();

			foregroundUIView.viewModel = new ForegroundUIViewModel(ForegroundUIViewState.Friend);
		    
			friendsController.refreshNextButton();

			Friend friend = friendsRepository.getFriend(packet.friend.id);
			if (friend != null)
			{
				friend.currentGlobalQuest = (int)packet.friend.quest_global_id;
				// Shows last name then first name, and the localized status with __NUM__ replaced
				// by the friend's global quest id.
				friendInfoView.viewModel = new FriendInfoViewModel(friend.lastName+" "+friend.firstName, friend.avatarUrl, localizationController["friend_global_status"].Replace("__NUM__", friend.currentGlobalQuest.ToString()), friend.level.ToString());
				friendActionCounterView.viewModel = new FriendActionCounterViewModel(friend.actionsRest.ToString());
				friendsController.currentFriend = friend;
			}

			
			foxController.gameObject.transform.position = Vector3.zero;

			princeController.disable();

		    collectAllStardustsButtonUIController.reset();

			// The loading screen is hidden once the world is set up. Camera initialization and the
			// list refresh follow.
			loadingScreenUIController.hide();
			cameraManager.initializeCamera();
			friendsController.refreshFriendsList();
		}
	}
}
