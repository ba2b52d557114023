/*
 * These tests build a small scene in-process, wake it, and feed hand-made game data through the
 * game's own controllers and IoC container, then drive dialogs directly and read their UI fields.
 * The constructor lays out an inactive scene with a canvas and the managers that dialogs rely on;
 * a test adds the dialogs it needs, then either turns the scene on itself or calls load. The
 * helpers add and prefab create components, and wired fills each empty public inspector field with
 * a child object, so no scene file is needed. The engine is reset both in the constructor and in
 * Dispose, and xUnit builds a new UITests for each test, so every test is bracketed by a reset.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Controllers;
using IoC;
using Models;
using proto.model;
using proto.tuples;
using Shop;
using Shop.Notifications;
using UIControllers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using PDict = proto.game.family_0005.packet_0005_02.PDict;
using TimeProvider = Models.TimeProvider;

namespace Game.Tests
{
	public class UITests : IDisposable
	{
		private readonly GameObject scene;
		private readonly Transform canvas;
		private readonly DialogsStack stack;

		public UITests()
		{
			Engine.Reset();
			// A new folder per test, so saved settings and data are never shared between tests.
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "ui-tests-" + Guid.NewGuid());
			scene = new GameObject("Scene");
			// The scene stays inactive while it is built and is switched on once all its parts are
			// in place.
			scene.SetActive(false);
			canvas = add<Canvas>(scene.transform, "UI").transform;
			add<GesturesContextManager>(canvas, "Gestures Contexts");
			add<DialogGesturesContext>(canvas, "Dialog Gesture Context");
			add<GesturesBankController>(canvas, "Gestures Bank");
			add<SpritesLoader>(canvas, "Sprites Loader");
			add<SettingsManager>(canvas, "Settings");
			// Kept so tests can check which dialogs are stacked and the background fader.
			stack = add<DialogsStack>(canvas, "Dialogs Stack");
		}

		public void Dispose()
		{
			Engine.Reset();
		}

		static List<T> list<T>(params T[] items) { return new List<T>(items); }
		/// <summary>
		/// The three cost helpers wrap an amount in a PCost of the kind code each one passes.
		/// </summary>
		static PCost coins(int amount) { return PCost.Create(0, amount); }
		static PCost experience(int amount) { return PCost.Create(4, amount); }
		static PCost wheat(int amount) { return PCost.Create(3, PReserve.Create(1, "fr_wheat", amount)); }

		static PBuildingInfo building(string kind, int unlockLevel, int price, bool inShop)
		{
			// Only the unlock level, the coin price and whether the building is sold in the shop
			// vary; it always gives 3 experience, and every other argument is fixed.
			return PBuildingInfo.Create(kind, 2, 2, 30, list(i_i.Create(unlockLevel, 1)), list(coins(price)), list<PCost>(), list(experience(3)), inShop, 1, list<PRequirements>(), true, true, "", null);
		}

		static PDict dictionary()
		{
			// Bakery opens at level 3 for 300, mill at level 1 for 100, and storage is not in the
			// shop, so it never appears there.
			var buildings = list(building("bl_bakery", 3, 300, true), building("bl_mill", 1, 100, true), building("bl_storage", 1, 0, false));
			var fruits = list(PFruitInfo.Create("fr_wheat", coins(10), 5, list(coins(3), experience(1))));
			var rares = list(PRareItemsInfo.Create("ra_flour", coins(12), 4, list(coins(8), experience(2)), PRareItemType.Create(PRareItemType.RIT_CRAFT)));
			var levels = list(PPromotionInfo.Create(1, 0, list<PCost>()), PPromotionInfo.Create(2, 20, list<PCost>()), PPromotionInfo.Create(3, 50, list<PCost>()));
			// Storage level 2 costs 200 coins and 4 wheat; the warehouse test compares against
			// exactly these amounts.
			var upgrades = list(PBuildingUpgradeInfo.Create("bl_storage", 1, list<PCost>(), 100), PBuildingUpgradeInfo.Create("bl_storage", 2, list(coins(200), wheat(4)), 150));
			var references = PReferencesInfo.Create(10, 60, 30, list<double>(), list<double>(), list<double>(), 5, 3, 3, list<PGift>(), 5, 5, coins(1));
			return PDict.Create(buildings, list<PAnimalInfo>(), list<PPlantInfo>(), rares, list<PSeedbedInfo>(), list<PCraftInfo>(), fruits, list<PExpansionInfo>(), levels,
				list<PInactiveExpansion>(), new Dictionary<string, PQuestInfo>(), upgrades, references, list<PCollectionInfo>(), list<PGarbageInfo>(), list<PQuestOwnerDict>(),
				list<PDecorInfo>(), list<PMoneyPriceInfo>(), list<PMoneyPriceInfo>(), list<PMoneyPriceInfo>(), list("t_new_user"), list<PFertilizerInfo>(), list<PNewsInfo>());
		}

		static PUser player(int coin, int wheat, params PBoardOrder[] orders)
		{
			// Only coins, wheat in the warehouse and board orders vary; everything else is fixed,
			// including the stage "done" and no quests.
			return PUser.Create(PUserBase.Create("me", "me", null, null, null, 1, "m", 0, 0, 0, 0), coin, 0, 0, "done",
				list(PReserve.Create(1, "fr_wheat", wheat)), list<int>(), list(orders), list<PQuest>(), list<PCollection>(), list<PQuestOwner>(),
				list<string>(), 0, list<str_ub>(), list<PUserGift>(), list<string>(), 0, list<PNewsRead>());
		}

		/// <summary>
		/// An object of the scene holding T, its empty inspector fields filled with child objects that hold what they name.
		/// </summary>
		static T add<T>(Transform parent, string name, Action<T> inspector = null) where T : Component
		{
			// Each object gets a RectTransform and is parented with worldPositionStays false, so
			// it keeps its local layout under the canvas.
			var go = new GameObject(name, typeof(RectTransform));
			go.transform.SetParent(parent, false);
			T component = go.AddComponent<T>();
			// The inspector callback runs before wiring; fields it sets are non-null and so are
			// left alone by wired.
			if (inspector != null)
				inspector(component);
			return wired(component, 2);
		}

		static T prefab<T>(string name, Action<T> inspector = null) where T : Component
		{
			// Filled inside the builder, so the returned value is only the component once
			// CreatePrefab has run that builder.
			T component = null;
			Engine.CreatePrefab(name, go => {
				go.AddComponent<RectTransform>();
				// Every prefab gets an Animator and an Image next to T; the warehouse test reads
				// the Animator's "Enough" flag on price items.
				go.AddComponent<Animator>();
				go.AddComponent<Image>();
				component = go.AddComponent<T>();
				if (inspector != null)
					inspector(component);
				wired(component, 2);
			});
			return component;
		}

		static T wired<T>(T component, int depth) where T : Component
		{
			// Only public instance fields are considered; private serialized fields are never
			// filled.
			foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Type type = field.FieldType;
				// Abstract types are skipped because AddComponent cannot create them; fields of
				// any other non-component type, such as strings or lists, are left untouched.
				bool isComponent = typeof(Component).IsAssignableFrom(type) && !type.IsAbstract;
				if ((!isComponent && type != typeof(GameObject)) || field.GetValue(component) != null)
					continue;
				// The child object takes the field's name, so a screen dump or Find shows which
				// field it fills.
				var holder = new GameObject(field.Name, typeof(RectTransform));
				holder.transform.SetParent(component.transform, false);
				if (type == typeof(GameObject))
				{
					field.SetValue(component, holder);
					continue;
				}
				// Fields typed as Transform get the holder's own transform instead of a second one
				// added.
				Component value = typeof(Transform).IsAssignableFrom(type) ? holder.transform : holder.AddComponent(type);
				field.SetValue(component, value);
				// Depth bounds the recursion: add passes 2, so fields are filled three levels
				// down, as in ShopItemView.priceView.amount, and a type holding a field of its own
				// type cannot loop forever.
				if (depth > 0)
					wired(value, depth - 1);
			}
			return component;
		}

		/// <summary>
		/// The scene wakes, then the game data is applied in GameDataController's order: dictionary, time, map, warehouse, user.
		/// </summary>
		void load(PUser me, Action map = null)
		{
			add<ExperienceProgressUIController>(canvas, "Experience");
			add<QuestOwnersListUIController>(canvas, "Quest Owners");
			add<QuestGlobalQuestIconUIController>(canvas, "Global Quest Icon");
			add<QuestGlobalQuestIconUIController>(canvas, "Global Quest Icon Copy", icon => icon.nameForIoCContainer = QuestGlobalQuestIconUIController.copyInQuestOwnerDialogName);
			add<FriendsRepositoryManager>(scene.transform, "Friends Repository");
			// Added only when the test has not already built its own orders dialog, so there is
			// never a second one.
			if (scene.GetComponentInChildren<OrdersUIController>(true) == null)
				add<OrdersUIController>(canvas, "Orders Dialog");
			// The scene is turned on before any data arrives, so the controllers are awake when
			// the user is applied.
			scene.SetActive(true);

			new PrinceProtoPDictParser(dictionary()).parseDirectory();
			IoCContainer.RegisterInstance<ITimeProvider, TimeProvider>(new TimeProvider(1000));
			// The map callback runs after time is set and before the warehouse starts, so
			// buildings it places, such as storage, are already there when the warehouse state
			// initializes.
			if (map != null)
				map();
			var warehouseStateController = new WarehouseStateController();
			IoCContainer.RegisterInstance(warehouseStateController);
			var userController = new UserController();
			IoCContainer.RegisterInstance(userController);
			// The warehouse state is initialized before the user, who is applied last.
			warehouseStateController.initialize();
			userController.initialize(me);
		}

		static UserController user
		{
			// Resolved on each read, so it gives whatever controller load registered last.
			get { return IoCContainer.Resolve<UserController>(); }
		}

		[Fact]
		public void DialogOpenedOnTopHidesTheOneBelowUntilItCloses()
		{
			var exit = add<ExitUIController>(canvas, "Exit Dialog");
			var error = add<ErrorUIController>(canvas, "Error Dialog");
			scene.SetActive(true);

			exit.display();
			// A frame lets the first dialog finish opening before the second is stacked over it.
			Engine.Frame(0.1f);
			error.display("No connection");
			Engine.Frame(0.1f);

			Assert.Equal(2, stack.count);
			Assert.Same(error, stack.peek());
			Assert.False(exit.Displayed);

			// Closing the top dialog shows the one below again, and the fader stays on while any
			// dialog is open.
			error.hide();

			Assert.Same(exit, stack.peek());
			Assert.True(exit.Displayed);
			Assert.True(stack.DialogBackgroundFader.gameObject.activeSelf);

			exit.hide();

			Assert.Equal(0, stack.count);
			Assert.False(stack.DialogBackgroundFader.gameObject.activeSelf);
		}

		[Fact]
		public void MessagesHeldUntilTheFirstViewAreShownOneAfterAnother()
		{
			var messages = add<MessageUIController>(canvas, "Message Dialog");
			scene.SetActive(true);
			messages.display("message", "first");
			messages.display("message", "second");

			// Messages sent while pending are held; once released, the last one is shown first and
			// each hide reveals the one sent before it.
			messages.ShouldPendMessages = false;
			Assert.Equal("second", messages.MessageText.text);
			messages.hide();
			Assert.True(messages.Displayed);
			Assert.Equal("first", messages.MessageText.text);
			messages.hide();
			Assert.False(messages.Displayed);
		}

		[Fact]
		public void ShopSellsWhatTheLevelAllowsAndLocksTheRest()
		{
			var camera = add<Camera>(scene.transform, "Main Camera");
			// Tagged MainCamera, as the world and shop code look for it by that tag.
			camera.gameObject.tag = "MainCamera";
			var planets = new GameObject("Planets", typeof(RectTransform)).transform;
			planets.SetParent(scene.transform, false);
			add<LocationController>(planets, "Location 0");
			add<WorldController>(scene.transform, "World");
			add<LocalizationController>(scene.transform, "Localization", localization => {
				localization.DefaultLanguage = "English";
				// The only translated key is level_required, as "Level", which becomes the lock
				// message "Level 3".
				localization.Localizations = new[] { new Localization { Language = "English", ShortName = "en", Json = new TextAsset("{\"level_required\": \"Level\"}") } };
			});
			add<ShopNewItemsNotificationController>(scene.transform, "Shop Notifications");
			add<ObjectPurchaseGesturesContext>(canvas, "Object Purchase Gesture Context");
			var view = add<ShopView>(canvas, "Shop Dialog", shop => {
				shop.tabViewPrototype = prefab<ShopTabView>("Shop Tab", tab => tab.gameObject.AddComponent<Button>());
				shop.itemViewPrototype = prefab<ShopItemView>("Shop Item");
				shop.itemViewsContainer = add<RowPainter>(shop.transform, "Items").transform as RectTransform;
				shop.itemsTopSpacer = add<RectTransform>(shop.itemViewsContainer, "Top Spacer");
				shop.itemsBottomSpacer = add<RectTransform>(shop.itemViewsContainer, "Bottom Spacer");
			});
			var shopController = add<ShopController>(canvas, "Shop", controller => controller.view = view);
			load(player(300, 0));

			shopController.onShopButtonClick();

			// Only active rows are compared, inactive ones left out; mill comes before bakery and
			// storage, not sold in the shop, is absent.
			var rows = Array.FindAll(view.itemViewsContainer.GetComponentsInChildren<ShopItemView>(), row => row.gameObject.activeSelf);
			Assert.Equal(new[] { "bl_mill", "bl_bakery" }, Array.ConvertAll(rows, row => row.viewModel.kind));
			// The level-1 player can buy the mill, so its price shows; the bakery needs level 3,
			// so it shows a lock instead.
			Assert.True(rows[0].priceView.gameObject.activeSelf);
			Assert.Equal("100", rows[0].priceView.amount.text);
			Assert.False(rows[0].lockIcon.gameObject.activeSelf);
			Assert.False(rows[1].priceView.gameObject.activeSelf);
			Assert.True(rows[1].lockIcon.gameObject.activeSelf);
			Assert.Equal("Level 3", rows[1].lockMessage.Label.text);
		}

		[Fact]
		public void ExtendingTheWarehouseShowsWhatIsMissingInGold()
		{
			var dialog = add<WarehouseExtendCapacityUIController>(canvas, "Warehouse Extend Dialog", extend =>
				extend.PriceItemPrototype = prefab<WarehouseExtendCapacityPriceItemUIController>("Price Item"));
			// A finished storage building is created while the map is loaded, so the extension
			// dialog has a storage to price.
			load(player(300, 1), () => new GameObject("bl_storage").AddComponent<StorageController>().initialize(PObj.Create(1, PPos.Create(12, 14, 0), "bl_storage",
				PObjSpec.Create(PObjSpec.OS_BUILDING, PBuilding.Create(1, PBuildingState.Create(PBuildingState.FINISHED, null), PBuildingSpec.Create(PBuildingSpec.SIMPLE, null), null)))));

			dialog.display();

			var lines = dialog.PriceContainer.GetComponentsInChildren<WarehouseExtendCapacityPriceItemUIController>();
			// The player has 300 of the 200 coins needed but 1 of the 4 wheat, so only the coin
			// line is marked as enough.
			Assert.Equal(new[] { "300/200", "1/4" }, Array.ConvertAll(lines, line => line.AmountLabel.text));
			Assert.Equal(new[] { true, false }, Array.ConvertAll(lines, line => line.GetComponent<Animator>().GetBool("Enough")));
			Assert.True(dialog.NotEnoughPrice.gameObject.activeSelf);
			// The gold needed to cover the 3 missing wheat is shown as 6.
			Assert.Equal("6", dialog.NotEnoughPrice.Amount.text);

			dialog.hide();
			// Three more wheat bring the warehouse to 4 of 4, so when the dialog reopens nothing
			// is missing and the gold offer is hidden.
			user.income(ResourcesFactory.ResourceOfKind("fr_wheat", 3));
			dialog.display();

			Assert.False(dialog.NotEnoughPrice.gameObject.activeSelf);
		}

		[Fact]
		public void OrderCanBeCompletedOnlyWithItsGoodsInTheWarehouse()
		{
			var slots = new List<OrderUIController>();
			var dialog = add<OrdersUIController>(canvas, "Orders Dialog", orders => {
				orders.Orders = add<RectTransform>(orders.transform, "Orders");
				for (int i = 0; i < 2; i++)
				{
					var leaf = add<Animator>(orders.Orders, "Leaf " + i);
					slots.Add(add<OrderUIController>(leaf.transform, "Order", slot => slot.gameObject.AddComponent<Animator>()));
				}
				// The first slot also serves as the prototype for order slots.
				orders.OrderPrototype = slots[0];
			});
			// The player holds 3 wheat and no flour, against one order for 2 wheat and one for 2
			// flour.
			load(player(0, 3, PBoardOrder.Create(PReserve.Create(1, "fr_wheat", 2), false, null), PBoardOrder.Create(PReserve.Create(0, "ra_flour", 2), false, null)));

			dialog.display();

			Assert.Equal("3/2", slots[0].AmountLabel.text);
			Assert.True(slots[0].CompleteButton.interactable);
			Assert.Equal("0/2", slots[1].AmountLabel.text);
			Assert.False(slots[1].CompleteButton.interactable);

			// Receiving the flour enables its button while the dialog is still open, without
			// displaying it again.
			user.income(ResourcesFactory.ResourceOfKind("ra_flour", 2));

			Assert.True(slots[1].CompleteButton.interactable);
		}
	}
}
