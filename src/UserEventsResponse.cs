/*
 * Applies the user events the server attaches to responses to the local game state: locations,
 * gifts, quests, levels, orders, stardust, currency income, messages, stage changes and finished
 * buildings. Events are dispatched one at a time by variance, and variances not listed in the
 * switch are ignored. Story, quest-finish and quest-start events are pulled out and handled first,
 * in that order, before the remaining list.
 */
using proto;
using proto.game.family_0010;
using proto.model;
using proto.tuples;
using System.Collections.Generic;
using UIControllers;
using Models;
using Utils;
using IoC;
using Controllers;
using Events;

public class UserEventsResponse : ProtoAbstractResponse<Packet_0010_00> {
	private Lazy.LazyDependency<IObjectControllersFactory> _objectControllersFactory = new Lazy.LazyDependency<IObjectControllersFactory>();
	private Lazy.LazyDependency<WorldController> _worldController = new Lazy.LazyDependency<WorldController>();
	private Lazy.LazyDependency<UserController> _userController = new Lazy.LazyDependency<UserController>(true);
	private Lazy.LazyDependency<BuyCurrencyUIController> _buyCurrencyUIController = new Lazy.LazyDependency<BuyCurrencyUIController>();
	private Lazy.LazyDependency<BuyCurrencySuccessUIController> _buyCurrencySuccessUIController = new Lazy.LazyDependency<BuyCurrencySuccessUIController>();
	private Lazy.LazyDependency<GrowthGarbageController> _growthGarbageController = new Lazy.LazyDependency<GrowthGarbageController>();
	private Lazy.LazyDependency<IGiftsRepository> _giftsRepository = new Lazy.LazyDependency<IGiftsRepository>();


	protected IObjectControllersFactory objectControllersFactory {get {return _objectControllersFactory.Force;}}
	protected WorldController worldController {get {return _worldController.Force;}}
	protected UserController userController {get {return _userController.Force;}}
	protected BuyCurrencyUIController buyCurrencyUIController {get {return _buyCurrencyUIController.Force;}}
	protected BuyCurrencySuccessUIController buyCurrencySuccessUIController {get {return _buyCurrencySuccessUIController.Force;}}
	protected GrowthGarbageController growthGarbageController {get {return _growthGarbageController.Force;}}
	protected IGiftsRepository giftsRepository {get {return _giftsRepository.Force;}}

	/// <summary>
	/// Handles the events in list order, with one switch case per variance.
	/// </summary>
	protected void handleEvents(List<PUserEvent> events) {
		for(int i = 0; i < events.Count; i++){

			PUserEvent userEvent = events[i];

			switch(userEvent.variance) {
				case PUserEvent.LOCATION:
					i_a_PObj_a tup = userEvent.value as i_a_PObj_a;
					// The location is unlocked before its tuple is parsed, and LocationUnlocked
					// fires afterwards with the tuple's first field.
					PrinceProtoLocationParser lp = new PrinceProtoLocationParser(tup);
					lp.unlockLocation();
					lp.parse();
					GameEvents.User[UserEventType.LocationUnlocked].fire(tup.field_0);
					break;
				case PUserEvent.GIFT:
					Log("PUserEvent.GIFT");
					PUserGift gift = userEvent.value as PUserGift;
					// The gift id is narrowed to int for the Gift model.
					giftsRepository.appendGift(new Gift((int)gift.gift_id, gift.gift_sender_id));
					break;
				case PUserEvent.START_QUEST:
					Log("PUserEvent.START_QUEST");
					userController.startQuest(userEvent.value as PQuest, true);
					break;
				case PUserEvent.EDIT_QUEST:
					Log("PUserEvent.EDIT_QUEST");
					userController.editQuest(userEvent.value as PQuest);
					break;
				case PUserEvent.FINISH_QUEST:
					Log("PUserEvent.FINISH_QUEST");
					userController.finishQuest(userEvent.value as string);
					break;
				case PUserEvent.LEVEL:
					Log("PUserEvent.LEVEL");
					// The payload is unboxed directly, so it must be a boxed int.
					int level = (int)userEvent.value;
					userController.levelup(level, true);
					break;
				case PUserEvent.QUEST_OWNER_LEVEL:
					Log("PUserEvent.QUEST_OWNER_LEVEL");
					str_i owner = userEvent.value as str_i;
					userController.questOwnerLevelup(owner.field_0, owner.field_1);
					break;
				case PUserEvent.STORY:
					Log("PUserEvent.STORY");
					userController.appendQuestStory(userEvent.value as string, false);
					break;
				case  PUserEvent.BOARD_ORDERS:
					Log("PUserEvent.BOARD_ORDERS");
					userController.refreshOrders(userEvent.value as List<PBoardOrder>);
					break;
				case  PUserEvent.STARDUST_OBJS:
					Log("PUserEvent.STARDUST_OBJS");
					// FallStardustsController is resolved from the container at this point, and
					// each PObjId_i is first turned into a StardustedObjectModel.
					IoCContainer.Resolve<FallStardustsController>().handleStardustedObjects((userEvent.value as List<PObjId_i>).ConvertAll(source => {return Models.StardustedObjectModel.create(source);}));
					break;
				case PUserEvent.COST: {
					PCost cost = userEvent.value as PCost;

					IResource resource = null;

					// COINS, GOLD and STR_DUST map to Coins, Gold and Stardust; any other variant
					// leaves resource null.
					switch(cost.variance){
						case PCost.COINS: resource = Coins.create(cost); break;
						case PCost.GOLD: resource = Gold.create(cost); break;
						case PCost.STR_DUST: resource = Stardust.create(cost); break;
					};

					// After crediting, the buy-currency window is hidden and the success window
					// shows the same resource.
					userController.income(resource);
					buyCurrencyUIController.hide();
					buyCurrencySuccessUIController.display(resource);

					break;	
				}
				case PUserEvent.MESSAGE: {
					// Shows the payload string through MessageUIController, which is resolved from
					// the container for each message.
					IoCContainer.Resolve<MessageUIController>().display("message", userEvent.value as string);
					break;	
				}
				case PUserEvent.STAGE: {
					// The stage is stored on the user model before the growth-garbage update, and
					// before the Stage event fires with the same string.
					userController.Model.Stage = userEvent.value as string;
					growthGarbageController.handleStageUpdate();
					GameEvents.User[UserEventType.Stage].fire(userEvent.value as string);

					break;	
				}
				case PUserEvent.BUILD_READY: {
					// A controller is built from the PObj, placed in the world and then bound to
					// its position.
					IAbstractObjectController objectController = objectControllersFactory.create(userEvent.value as PObj);
					worldController.placeObject(objectController);
					worldController.bindObjectToPosition(objectController);

					break;		
				}
			}
		}
	}

	/// <summary>
	/// The extraction order sets the handling order: story text before quest finishes, finishes
	/// before starts, then whatever remains in packet.value.
	/// </summary>
	protected override void handlePacket(Packet_0010_00 packet) {
		handleEvents(packet.value.Extract(ev => ev.variance == PUserEvent.STORY));
		handleEvents(packet.value.Extract(ev => ev.variance == PUserEvent.FINISH_QUEST));
		handleEvents(packet.value.Extract(ev => ev.variance == PUserEvent.START_QUEST));

		handleEvents(packet.value);
	}
}
