/*
 * Keeps the player's live state in step with the game. It loads a UserModel from a server
 * snapshot, then sends every resource gain or spend, quest change, level-up and story arrival
 * through the model, the warehouse controller, the UI controllers and GameEvents. Each
 * collaborator is resolved lazily on first use through Force. initialize must run before any other
 * member, because they all read Model. Spending is check-then-charge: a shortfall shows a dialog
 * and throws UserControllerResourceException before anything is deducted.
 */
using System;
using System.Collections.Generic;
using Models;
using proto.model;
using UIControllers;
using Lazy;
using Events;
using UnityEngine;
using Resources = Models.Resources;
using System.Linq;


namespace Controllers {
    public class UserController : Dependent {
	    #region dependency
	    private LazyDependency<IFriendsRepository> _friendsRepository = new LazyDependency<IFriendsRepository> ();
	    protected IFriendsRepository friendsRepository {
		    get {
			    return _friendsRepository.Force;
		    }
	    }

	    private LazyDependency<ErrorHandlingService> _errorHandlingService = new LazyDependency<ErrorHandlingService> ();
	    protected ErrorHandlingService errorHandlingService {
		    get {
			    return _errorHandlingService.Force;
		    }
	    }

	    private LazyDependency<ExperienceProgressUIController> _experienceProgressUIController = new LazyDependency<ExperienceProgressUIController> ();
	    protected ExperienceProgressUIController experienceProgressUIController {
		    get {
			    return _experienceProgressUIController.Force;
		    }
	    }

	    private LazyDependency<QuestOwnersListUIController> _questOwnersListUIController = new LazyDependency<QuestOwnersListUIController> ();
	    protected QuestOwnersListUIController questOwnersListUIController {
		    get {
			    return _questOwnersListUIController.Force;
		    }
	    }

	    private LazyDependency<QuestOwnerLevelupUIController> _questOwnerLevelupUIController = new LazyDependency<QuestOwnerLevelupUIController> ();
	    protected QuestOwnerLevelupUIController questOwnerLevelupUIController {
		    get {
			    return _questOwnerLevelupUIController.Force;
		    }
	    }

	    private LazyDependency<ModelsDirectory> _modelsDirectory = new LazyDependency<ModelsDirectory> (true);
	    protected ModelsDirectory modelsDirectory {
		    get {
			    return _modelsDirectory.Force;
		    }
	    }

	    private LazyDependency<StoryUIController> _storyUIController = new LazyDependency<StoryUIController> ();
	    protected StoryUIController storyUIController {
		    get {
			    return _storyUIController.Force;
		    }
	    }

	    private LazyDependency<BuyCurrencyUIController> _buyCurrencyUIController = new LazyDependency<BuyCurrencyUIController> ();
	    protected BuyCurrencyUIController buyCurrencyUIController {
		    get {
			    return _buyCurrencyUIController.Force;
		    }
	    }

	    private LazyDependency<WarehouseStateController> _warehouseStateController = new LazyDependency<WarehouseStateController> ();
	    protected WarehouseStateController warehouseStateController {
		    get {
			    return _warehouseStateController.Force;
		    }
	    }

	    private LazyDependency<NotEnoughResourcesUIController> _notEnoughResourcesUIController = new LazyDependency<NotEnoughResourcesUIController>();
	    protected NotEnoughResourcesUIController notEnoughResourcesUIController {
		    get {
			    return _notEnoughResourcesUIController.Force;
		    }
	    }

	    private LazyDependency<LevelupUIController> _levelupUIController = new LazyDependency<LevelupUIController> ();
	    protected LevelupUIController levelupUIController {
		    get {
			    return _levelupUIController.Force;
		    }
	    }

	    private LazyDependency<QuestOwnerUIController> _questOwnerUIController = new LazyDependency<QuestOwnerUIController>();
	    protected QuestOwnerUIController questOwnerUIController {
		    get {
			    return _questOwnerUIController.Force;
		    }
	    }

	    private LazyDependency<QuestGlobalQuestIconUIController> _questGlobalQuestIconUIController = new LazyDependency<QuestGlobalQuestIconUIController>();
	    protected QuestGlobalQuestIconUIController questGlobalQuestIconUIController {
		    get {
			    return _questGlobalQuestIconUIController.Force;
		    }
	    }

	    /// <summary>
	    /// A second icon controller, resolved under its own key, so the global-quest icon can be
	    /// shown or hidden in two places at once; initialize always switches both copies together.
	    /// </summary>
	    private LazyDependency<QuestGlobalQuestIconUIController> _questGlobalQuestIconUIController2 = new LazyDependency<QuestGlobalQuestIconUIController>(false, "copyInQuestOwnerDialog");
	    protected QuestGlobalQuestIconUIController questGlobalQuestIconUIController2 {
		    get {
			    return _questGlobalQuestIconUIController2.Force;
		    }
	    }

	    private LazyDependency<OrdersUIController> _ordersUIController = new LazyDependency<OrdersUIController>();
	    protected OrdersUIController ordersUIController {
		    get {
			    return _ordersUIController.Force;
		    }
	    }

	    #endregion

	    /// <summary>
	    /// Replaced by a fresh UserModel on every initialize call, so references taken from an
	    /// earlier Model do not follow later loads.
	    /// </summary>
	    public UserModel Model { get; private set; }

	    /// <summary>
	    /// The order of steps matters. Model.initialize seeds coins, gold and stardust at zero, so
	    /// the income calls below add the snapshot amounts and fire Changed events. Quests and
	    /// stories must be loaded before the owner icons are chosen, because the icons depend on
	    /// QuestAndStoriesCount.
	    /// </summary>
	    public void initialize(PUser modelSource) {
		    Model = new UserModel ();
		    Model.initialize (modelSource);
		    // Quests are started with displayOwnerDialog false, so loading a save never opens
		    // owner dialogs.
		    foreach (var quest in modelSource.quests) {
			    startQuest (quest, false);
		    }
		    income (Coins.create (modelSource.coin), false, false);
		    income (Gold.create (modelSource.gold), false, false);
		    income (Stardust.create (modelSource.stardust), false, false);
		    // Warehouse entries are loaded as reserved, which sends them through storeReserved
		    // instead of store.
		    foreach (var resource in modelSource.warehouse) {
			    income (ResourcesFactory.ResourceOfPReserve (resource), true, false);
		    }
		    refreshOrders (modelSource.board_orders);
		    // initial=true only enqueues each story; it fires no Story event and adds no "new"
		    // marker to an icon.
		    for (int i = 0; i < modelSource.stories.Count; i++) {
			    appendQuestStory (modelSource.stories [i], true);
		    }
		    experienceProgressUIController.refresh ();
		    // The icon list is rebuilt from scratch, and an icon is shown only for an owner with
		    // at least one quest or queued story.
		    questOwnersListUIController.clean ();
		    foreach (var owner in Model.QuestOwners.Values) {
			    if (owner.QuestAndStoriesCount > 0) {
				    questOwnersListUIController.getIconByOwner (owner).display ();
			    }
		    }
		    if (Model.GlobalQuest != null) {
			    questGlobalQuestIconUIController.display ();
			    questGlobalQuestIconUIController2.display ();
		    } else {
			    questGlobalQuestIconUIController.hide ();
			    questGlobalQuestIconUIController2.hide ();
		    }
		    // Each friend_actions_today entry becomes a pair of field_0 and field_1, with field_1
		    // cast to int.
		    friendsRepository.refreshActions(
				modelSource.friend_actions_today.ConvertAll(source => new KeyValuePair<string, int>(source.field_0, (int)source.field_1)));
	    }

	    /// <summary>
	    /// Replaces the whole order list. A null list leaves it empty, and the orders UI is
	    /// refreshed either way.
	    /// </summary>
	    public void refreshOrders(List<PBoardOrder> newOrders) {
		    Model.Orders.Clear ();
		    if (newOrders != null) {
			    foreach (var order in newOrders) {
				    Model.Orders.Add (new OrderModel (order));
			    }
		    }
		    ordersUIController.refresh ();
	    }

	    /// <summary>
	    /// Returns normally only when every item is covered. Otherwise the dialog and the exception
	    /// carry only the missing amounts. For example, a price of 100 coins with 70 owned reports
	    /// 30 coins.
	    /// </summary>
	    public void checkResourceAvailabilityWithException(IResources resources, INotEnoughtResourcesContext notEnoughResorcesContext = null) {
		    IResources resourcesRest = calculateNotEnough(resources);
		    if (resourcesRest != null) {
			    notEnoughResourcesUIController.display(resourcesRest, notEnoughResorcesContext);
			    throw new UserControllerResourceException(resourcesRest);
		    }
	    }

	    /// <summary>
	    /// getResource adds a zero entry for an unknown kind, so the comparison always has a value.
	    /// The shortfall is a clone holding the difference: 50 gold needed with 20 owned gives 30.
	    /// Gold and Stardust open the buy-currency dialog, and any other kind opens the not-enough
	    /// dialog. The exception is thrown in every short case.
	    /// </summary>
	    public void checkResourceAvailabilityWithException(IResource resource, INotEnoughtResourcesContext notEnoughResorcesContext = null) {
		    IResource resourceRest = getResource(resource.Kind);
		    if (resourceRest.less(resource)) {
			    IResource wrappedResource = resourceRest.clone(resource.Amount - resourceRest.Amount);
			    if (resource is Gold) {
				    displayBuyCurrencyDialog(BuyCurrencyUIControllerMode.Gold, notEnoughResorcesContext);
			    } else if (resource is Coins) {
				    notEnoughResourcesUIController.display (Models.ResourcesFactory.ResourcesOfMultipleResource (wrappedResource), notEnoughResorcesContext);
			    } else if (resource is Stardust) {
				    displayBuyCurrencyDialog(BuyCurrencyUIControllerMode.Stardust, notEnoughResorcesContext);
			    } else {
                    notEnoughResourcesUIController.display (Models.ResourcesFactory.ResourcesOfMultipleResource (wrappedResource), notEnoughResorcesContext);
			    }
			    throw new UserControllerResourceException(wrappedResource);
		    }
	    }

	    /// <summary>
	    /// Returns null, not an empty collection, when everything is covered, and also for empty
	    /// input. Callers test for null. Each short item is cloned with only its missing amount.
	    /// </summary>
	    public IResources calculateNotEnough(IResources resources) {
		    int notEnough;
		    IResources notEnoughResources = null;
		    foreach (IResource checkedResource in resources) {
			    if (enough (checkedResource, out notEnough) == false) {
				    if (notEnoughResources == null) {
					    notEnoughResources = new Resources ();
				    }
				    notEnoughResources.Add(checkedResource.clone(notEnough));
			    }
		    }
		    return notEnoughResources;
	    }

	    /// <summary>
	    /// The whole price is checked before the loop, so nothing is deducted when any kind is
	    /// short. Each item is then checked again by the single-resource charge.
	    /// </summary>
	    public void charge(IResources resources, INotEnoughtResourcesContext notEnoughResorcesContext = null) {
		    checkResourceAvailabilityWithException (resources, notEnoughResorcesContext);
		    foreach (var resource in resources) {
			    charge (resource);
		    }
	    }

        /// <summary>
        /// For both Gold and Stardust, the context is told through resourcesForGoldCanceled before
        /// the purchase dialog opens.
        /// </summary>
        private void displayBuyCurrencyDialog(BuyCurrencyUIControllerMode currency, INotEnoughtResourcesContext notEnoughResorcesContext) {
		    if (notEnoughResorcesContext != null) {
			    notEnoughResorcesContext.resourcesForGoldCanceled ();
		    }
		    buyCurrencyUIController.display (currency);
	    }


	    /// <summary>
	    /// The warehouse is unloaded before the stored amount is lowered. The Changed event carries
	    /// the player's stored resource object, not the requested amount.
	    /// </summary>
	    public void charge(IResource resource, INotEnoughtResourcesContext notEnoughResorcesContext = null) {
		    checkResourceAvailabilityWithException (resource, notEnoughResorcesContext);
		    IResource checkedResource = getResource(resource.Kind);
		    warehouseStateController.unload (resource);
		    checkedResource.dec(resource);
		    GameEvents.Resource [ResourceEventType.Changed].fire(checkedResource);
	    }

	    public void income(IResources incomeResource, bool reserved = false, bool skipOverflowCheck = false) {
		    foreach (var resource in incomeResource) {
			    income (resource, reserved, skipOverflowCheck);
		    }
	    }

	    /// <summary>
	    /// The branch depends on the runtime type. Experience only raises Model.Experience and
	    /// refreshes the progress bar, with no warehouse or event. A collection element increments
	    /// the matching element, creating the collection if it is missing, and fires
	    /// ElementChanged. Anything else goes to the warehouse, then is added to the stored
	    /// resource and fires Changed. When reserved is true, skipOverflowCheck is ignored.
	    /// </summary>
	    public void income(IResource incomeResource, bool reserved = false, bool skipOverflowCheck = false)
	    {
		    if (incomeResource is Experience) {
			    Model.Experience += incomeResource.Amount;
			    experienceProgressUIController.refresh ();
		    } else if (incomeResource is CollectionElement) {
			    CollectionElement collectionElement = incomeResource as CollectionElement;
			    CollectionModel collection = Model.getCollection (collectionElement.CollectionKind);
			    CollectionElement updated = collection.getCollectionElement (collectionElement.Kind);
			    updated.inc(collectionElement);
			    GameEvents.Collection [CollectionEventType.ElementChanged].fire (updated);
		    } else {
			    IResource resourceForStore = getResource(incomeResource.Kind);
			    if (reserved) {
				    warehouseStateController.storeReserved (incomeResource);
			    } else {
				    warehouseStateController.store (incomeResource, skipOverflowCheck);
			    }
			    resourceForStore.inc (incomeResource);
			    GameEvents.Resource [ResourceEventType.Changed].fire(resourceForStore);
		    }
	    }

	    /// <summary>
	    /// An unknown kind is added as a zero-amount entry, so a second lookup of the same kind
	    /// returns the same object and later inc/dec calls act on it.
	    /// </summary>
	    public IResource getResource(string kind) {
		    var resource = Model.Resources.Find(resourceToCheck => resourceToCheck.Kind == kind);
		    if (resource  == null) {
			    resource = ResourcesFactory.ResourceOfKind(kind, 0);
			    Model.Resources.Add (resource);
		    }
		    return resource;
	    }

	    /// <summary>
	    /// Unlike the kind lookup, this never adds an entry. Matching uses `is T`, so subclasses of
	    /// T also match.
	    /// </summary>
	    public IResource getResource<T>() {
		    var resource = Model.Resources.Find(resourceToCheck => resourceToCheck is T );
		    return resource;
	    }

	    /// <summary>
	    /// Also never adds an entry. Only the exact runtime type matches; subclasses do not.
	    /// </summary>
	    public IResource getResource(Type type) {
		    var resource = Model.Resources.Find(resourceToCheck => resourceToCheck.GetType() == type );
		    return resource;
	    }

	    /// <summary>
	    /// Swaps only the first matching entry and does nothing if none matches. It does not
	    /// refresh the orders UI.
	    /// </summary>
	    public void replaceOrder(OrderModel order, OrderModel replacement) {
		    for (int i = 0; i < Model.Orders.Count; i++) {
			    if (Model.Orders [i] == order) {
				    Model.Orders [i] = replacement;
				    break;
			    }
		    }
	    }

	    public bool enough(IResource needed) {
		    return getResource(needed.Kind).greaterOrEqual(needed);
	    }

	    /// <summary>
	    /// On a shortfall, notEnough is the missing amount: needing 10 with 4 owned gives 6. When
	    /// the amount is covered, it is 0.
	    /// </summary>
	    public bool enough(IResource needed, out int notEnough) {
		    IResource resource = getResource (needed.Kind);
		    if (resource.greaterOrEqual (needed)) {
			    notEnough = 0;
			    return true;
		    }
		    notEnough = needed.Amount - resource.Amount;
		    return false;
	    }

	    /// <summary>
	    /// Stops at the first short item. An empty collection counts as enough.
	    /// </summary>
	    public bool enough(Resources needed) {
		    foreach (IResource resource in needed) {
			    if (enough (resource) == false) {
				    return false;
			    }
		    }
		    return true;
	    }


	    /// <summary>
	    /// The achievement check runs before the plain-quest check, so an object that passes both
	    /// is treated as an achievement. Every other type goes to the global-quest handler.
	    /// </summary>
	    private void callSuitableMethod(IQuestModelBase quest, Action<QuestModel> questHandler, Action<GlobalQuestModel> globalQuestHandler, Action<AchievementModel> achievementHandler) {
		    if (quest is AchievementModel) {
			    achievementHandler (quest as AchievementModel);
		    } else if (quest is QuestModel) {
			    questHandler (quest as QuestModel);
		    } else {
			    globalQuestHandler (quest as GlobalQuestModel);
		    }
	    }
            
        /// <summary>
        /// Builds the concrete model from the server proto, then dispatches on its type.
        /// </summary>
        private void callSuitableMethod(PQuest questSource, Action<QuestModel> questHandler, Action<GlobalQuestModel> globalQuestHandler, Action<AchievementModel> achievementHandler) {
		    IQuestModelBase quest = QuestModelFactory.create (questSource);
		    callSuitableMethod(quest, questHandler, globalQuestHandler, achievementHandler);
	    }

        private void callSuitableMethod(string questId, Action<QuestModel> questHandler, Action<GlobalQuestModel> globalQuestHandler, Action<AchievementModel> achievementHandler) {
		    IQuestModelBase quest = QuestModelFactory.create (questId);
		    callSuitableMethod(quest, questHandler, globalQuestHandler, achievementHandler);
	    }

	    /// <summary>
	    /// Only plain quests receive displayOwnerDialog. Global quests and achievements go to their
	    /// own overloads, which have no dialog.
	    /// </summary>
	    public void startQuest(PQuest questSource, bool displayOwnerDialog = true)
	    {
			buildUp.force();
			callSuitableMethod(questSource, (quest) => {
			    startQuest(quest, displayOwnerDialog);
		    }, startQuest, startQuest);
	    }

	    /// <summary>
	    /// A quest without a Story appears in the icon list with its counter and a "new" marker. A
	    /// story quest opens the owner dialog only when displayOwnerDialog is set. The Start event
	    /// fires in both cases.
	    /// </summary>
	    public void startQuest(QuestModel quest, bool displayOwnerDialog)
	    {
		    Model.startQuest(quest);
		    QuestOwnerModel model = Model.getQuestOwnerByKind(quest.OwnerKind);
		    if (quest.Story == null) {
			    QuestOwnerIconUIController questOwnerController = questOwnersListUIController.getIconByOwner (model);
			    questOwnerController.display ();
			    questOwnerController.refreshCounter ();
			    questOwnerController.displayNew (quest);
		    } else if (displayOwnerDialog) {
			    questOwnerUIController.display (quest.OwnerKind, quest.Id);
		    }
		    GameEvents.Quests [QuestsEventType.Start].fire (quest);
	    }

	    public void startQuest(GlobalQuestModel globalQuest)
	    {
		    Model.startQuest(globalQuest);
		    GameEvents.GlobalQuest [QuestsEventType.Start].fire(globalQuest);
	    }

	    /// <summary>
	    /// Unlike the other start overloads, this one fires no event.
	    /// </summary>
	    public void startQuest(AchievementModel achievement)
	    {
		    Model.startQuest(achievement);
	    }

	    public void editQuest(PQuest questSource)
	    {
		    callSuitableMethod(questSource, editQuest, editQuest, editQuest);
	    }

	    /// <summary>
	    /// Compares target counts index by index and returns the first changed target taken from
	    /// the modified quest, or null when none changed. For example, current counts [3,5] and
	    /// modified counts [3,6] return the modified second target.
	    /// </summary>
	    private QuestTargetModel findModifiedTarget(IQuestModelBase current, IQuestModelBase modified) {
		    for (int i = 0; i < modified.Targets.Count; i++) {
			    if (modified.Targets [i].Count != current.Targets [i].Count) {
				    return modified.Targets [i];
			    }
		    }
		    return null;
	    }

	    /// <summary>
	    /// The changed target must be found before Model.editQuest stores the new quest, or the
	    /// stored quest would be compared with itself. The Modified event may carry null.
	    /// </summary>
	    public void editQuest(QuestModel quest)
	    {
		    var modifiedTarget = findModifiedTarget(Model.QuestOwners[quest.OwnerKind].Quests[quest.Id], quest);
		    Model.editQuest(quest);
		    GameEvents.Quests [QuestsEventType.Modified].fire(modifiedTarget);
	    }

	    public void editQuest(GlobalQuestModel globalQuest)
	    {
		    var modifiedTarget = findModifiedTarget(Model.GlobalQuest, globalQuest);
		    Model.editQuest(globalQuest);
		    GameEvents.GlobalQuest [QuestsEventType.Modified].fire(modifiedTarget);
	    }

	    public void editQuest(AchievementModel achievement)
	    {
		    Model.editQuest(achievement);
	    }

	    public void finishQuest(string questId)
	    {
		    callSuitableMethod(questId, finishQuest, finishQuest, finishQuest);
	    }

	    /// <summary>
	    /// Rewards are credited with skipOverflowCheck true, so they bypass the warehouse overflow
	    /// check. Owner experience is only increased here; the owner's level is set through
	    /// questOwnerLevelup.
	    /// </summary>
	    public void finishQuest(QuestModel quest)
	    {
		    income(quest.Reward, false, true);
		    Model.finishQuest(quest);
		    QuestOwnerModel questOwnerModel = Model.getQuestOwnerByKind(quest.OwnerKind);
		    questOwnerModel.Experience += quest.OwnerDerivableExperience;
		    GameEvents.Quests [QuestsEventType.Finish].fire(quest);
	    }

	    public void finishQuest(GlobalQuestModel globalQuest)
	    {
		    Model.finishQuest(globalQuest);
		    GameEvents.GlobalQuest [QuestsEventType.Finish].fire(globalQuest);
	    }

	    public void finishQuest(AchievementModel achievement)
	    {
		    income(achievement.Reward, false, true);
		    Model.finishQuest(achievement);
		    GameEvents.Achievements [QuestsEventType.Finish].fire(achievement);
	    }

	    /// <summary>
	    /// Level must be set before getCurrentLevelModel, which indexes by Level. The bonus skips
	    /// the overflow check, and the Levelup event fires whether or not the dialog is shown.
	    /// </summary>
	    public void levelup(int level, bool displayDialog = true) {
		    Model.Level = level;
		    LevelModel currentLevel = getCurrentLevelModel ();
		    income (currentLevel.Bonus, false, true);
		    experienceProgressUIController.refresh ();
		    if (displayDialog) {
			    levelupUIController.display (currentLevel);
		    }
		    GameEvents.User[UserEventType.Levelup].fire();
	    }

	    /// <summary>
	    /// Levels are 1-based and the list is 0-based: level 1 reads index 0.
	    /// </summary>
	    public LevelModel getCurrentLevelModel () {
		    return modelsDirectory.Levels [Model.Level - 1];
	    }

	    /// <summary>
	    /// Unlike quest and level rewards, the owner's level reward goes through the warehouse
	    /// overflow check.
	    /// </summary>
	    public void questOwnerLevelup(string kind, int level) {
			QuestOwnerModel questOwnerModel = Model.getQuestOwnerByKind (kind);
			questOwnerModel.Level = level;
			income (questOwnerModel.LevelReward, false, false);
		    questOwnerLevelupUIController.display(questOwnerModel);
			GameEvents.Quests [QuestsEventType.OwnerLevelup].fire(new QuestOwnerLevelup(kind, level));
	    }

		/// <summary>
		/// An unknown questId ends in KeyNotFoundException. It is logged and reported to the error
		/// service with Inaction, and it is not rethrown. When initial is false, the story also
		/// fires an event and marks the owner's icon as new, with no quest attached.
		/// </summary>
		public void appendQuestStory(string questId, bool initial = false) {
	        try
			{
				QuestGeneralModel quest = modelsDirectory.Quests [questId];
				QuestOwnerModel questOwner = Model.getQuestOwnerByKind (quest.OwnerKind);
	            questOwner.StoryQueue.Enqueue(questId);
				if (!initial) {
					GameEvents.Quests [QuestsEventType.Story].fire (questId);
	                QuestOwnerIconUIController questOwnerController = questOwnersListUIController.getIconByOwner(questOwner);
					questOwnerController.display ();
	                questOwnerController.displayNew(null);
		        }
	        }
	        catch (KeyNotFoundException e) {
	            LogException(e);
	            errorHandlingService.handleError(new Error(0, "cannot display story for quest " + questId + ": quest doesn't exists", ErrorAction.Inaction));
	        }
	    }

	    /// <summary>
	    /// Whatever collect returns is credited with the overflow check skipped.
	    /// </summary>
	    public void collectCollectionReward(CollectionGeneralModel collectionGeneralModel) {
		    CollectionModel collectionModel = Model.getCollection (collectionGeneralModel.Kind);
		    income (collectionModel.collect (), false, true);
	    }

		/// <summary>
		/// The model is updated first, then the request is sent, then the Stage event fires.
		/// </summary>
		public void stageComplete(string newStage) {
			Model.Stage = newStage;
			new StageCompleteRequest().run(newStage);
			GameEvents.User[UserEventType.Stage].fire(newStage);
		}

    }
}
