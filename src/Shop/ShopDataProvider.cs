/*
 * Builds the whole shop view model from game data: five tabs in a fixed order (buildings, animals,
 * plants, decor, special), each with a list of item view models. getShopViewModel walks the model
 * directory's lists and hands each one to a builder: getItemModels for purchasable objects,
 * getPlantItemModels for plants and getSpecialItemModels for selected rares. Item state and price
 * depend on the player's level, read through the user controller, and on how many objects of that
 * kind already exist in the world. Those counts come from one array of purchasable object
 * controllers, fetched once per build and shared by every tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Controllers;
using Lazy;
using Models;
using UIControllers;
using UnityEngine;
using Shop.Notifications;

namespace Shop
{
    public class ShopDataProvider : IShopDataProvider
    {
        /// <summary>
        /// Buckets used only inside getItemModels to order a tab: draggable items first, then
        /// locked, then completed.
        /// </summary>
        private enum ListType
        {
            Draggable,
            Locked,
            Completed
        }

        /// <summary>
        /// Controllers are resolved lazily through LazyDependency and forced on first property
        /// access, so building the provider touches none of them.
        /// </summary>
        private static class Dependencies
        {
            private static LazyDependency<UserController> _userController = new LazyDependency<UserController>(true);
            private static LazyDependency<ModelsDirectory> _modelsDirectory = new LazyDependency<ModelsDirectory>();
            private static LazyDependency<LocalizationController> _localizationController = new LazyDependency<LocalizationController>();
            private static LazyDependency<WorldController> _worldController = new LazyDependency<WorldController>();
            private static LazyDependency<ShopNewItemsNotificationController> _shopNewItemsNotificationController = new LazyDependency<ShopNewItemsNotificationController>();

            public static UserController userController { get { return _userController.Force; } }
            public static ModelsDirectory modelsDirectory { get { return _modelsDirectory.Force; } }
            public static LocalizationController localizationController { get { return _localizationController.Force; } }
            public static WorldController worldController { get { return _worldController.Force; } }
            public static ShopNewItemsNotificationController shopNewItemsNotificationController { get { return _shopNewItemsNotificationController.Force; } }
        }

        public ShopDataProvider()
        {
        }

        /// <summary>
        /// Each block fills one tab; the order of the blocks is the order of the tabs. Each tab's
        /// notification flag comes from tabUnwatched for that tab type.
        /// </summary>
        public ShopViewModel getShopViewModel()
        {
            var tabModels = new List<ShopTabViewModel>();

            // Fetched once here and passed into every builder, so counts and prices across all
            // tabs come from the same snapshot of world objects.
            var objectControllers = Dependencies.worldController.getPurchasableObjects();

            {
                var notifications = Dependencies.shopNewItemsNotificationController.tabUnwatched(ShopTabType.Buildings);
                var itemModels = new List<ShopItemViewModel>();

                // The tab's unwatched flag is passed as displayNotificationForNewItems, so items
                // get a new-item dot only while their tab is unwatched.
                itemModels.AddRange(getItemModels(Dependencies.modelsDirectory.Buildings, objectControllers, notifications));

                var tabModel = new ShopTabViewModel(ShopTabType.Buildings, "shop.tab.icons.buildings", "shop_building", notifications, itemModels);
                tabModels.Add(tabModel);
            }

            {
                var notifications = Dependencies.shopNewItemsNotificationController.tabUnwatched(ShopTabType.Animals);
                var itemModels = new List<ShopItemViewModel>();

                itemModels.AddRange(getItemModels(Dependencies.modelsDirectory.Animals, objectControllers, notifications));

                var tabModel = new ShopTabViewModel(ShopTabType.Animals, "shop.tab.icons.animals", "shop_animals", notifications, itemModels);
                tabModels.Add(tabModel);
            }

            {
                var notifications = Dependencies.shopNewItemsNotificationController.tabUnwatched(ShopTabType.Plants);
                var itemModels = new List<ShopItemViewModel>();

                itemModels.AddRange(getItemModels(Dependencies.modelsDirectory.Seedbeds, objectControllers, notifications));
                // Plants are appended after all seedbed entries and are not sorted together with
                // them.
                itemModels.AddRange(getPlantItemModels(Dependencies.modelsDirectory.Plants));

                var tabModel = new ShopTabViewModel(ShopTabType.Plants, "shop.tab.icons.plants", "shop_plants", notifications, itemModels);
                tabModels.Add(tabModel);
            }

            {
                var notifications = Dependencies.shopNewItemsNotificationController.tabUnwatched(ShopTabType.Decor);
                var itemModels = new List<ShopItemViewModel>();

                itemModels.AddRange(getItemModels(Dependencies.modelsDirectory.Decor, objectControllers, notifications));

                var tabModel = new ShopTabViewModel(ShopTabType.Decor, "shop.tab.icons.decor", "shop_decor", notifications, itemModels);
                tabModels.Add(tabModel);
            }

            {
                var notifications = Dependencies.shopNewItemsNotificationController.tabUnwatched(ShopTabType.Special);
                var specialRares = new[] {"ra_jam", "ra_lock", "ra_purse" };
                var itemModels = new List<ShopItemViewModel>();

                // Fertilizers pass true instead of the tab's flag, so their new-item dots do not
                // depend on whether the Special tab was watched.
                itemModels.AddRange(getItemModels(Dependencies.modelsDirectory.Fertilizers, objectControllers, true));

                // Keeps the rares whose Kind is one of the three listed kinds; the result follows
                // the order of the Rares list, not the order of specialRares.
                var specialRareModel = Dependencies.modelsDirectory.Rares.FindAll(rareGeneralInfo => Array.Exists(specialRares, specialRareKind => specialRareKind == rareGeneralInfo.Kind));

                itemModels.AddRange(getSpecialItemModels(specialRareModel));

                var tabModel = new ShopTabViewModel(ShopTabType.Special, "shop.tab.icons.special", "shop_special", notifications, itemModels);
                tabModels.Add(tabModel);
            }

            // The tab shown first is tabModels[0], which is always the Buildings tab built above.
            return new ShopViewModel(tabModels, tabModels[0]);
        }

        /// <summary>
        /// Only plants whose Conditions are not met produce an entry, and every entry is Locked
        /// with a lock icon, no price, and zero orderBy and needLevel. The harvest kind doubles as
        /// the item icon and the harvest icon, while the plant kind is used as both kind and title.
        /// </summary>
        private List<ShopItemViewModel> getPlantItemModels<T>(List<T> generalModels) where T: PlantGeneralModel
        {
            var itemModels = new List<ShopItemViewModel>();

            for (var index = 0; index < generalModels.Count; index++)
            {
                var generalModel = generalModels[index];
                if (generalModel.Conditions.Met)
                    continue;

                var lcm = generalModel.getLevelConditionModel();
                // With no level condition the level part is empty, so the lock message is the
                // localized text followed by a trailing space.
                var levelString = ((lcm != null) ? "" + lcm.Level : "");
                var lockMessage = Dependencies.localizationController["level_required"] + " " + levelString;

                var growTime = getFormattedTime(generalModel.GrowTime);
                var harvestCount = generalModel.Harvest.AmountString;
                var harvestIcon = generalModel.Harvest.Kind;

                var itemModel = new ShopItemViewModel(
                    0,
                    0,
                    ShopItemState.Locked,
                    null,
                    null,
                    generalModel.Kind,
                    generalModel.Kind,
                    harvestIcon,
                    IconBackgroundType.Simple, 
                    null,
                    lockMessage,
                    null,
                    null,
                    null,
                    growTime,
                    harvestCount,
                    harvestIcon,
                    true,
                    false, 
                    false);

                itemModels.Add(itemModel);
            }

            return itemModels;
        }

        /// <summary>
        /// Splits a duration into localized day, hour, minute and second parts, leaving out any
        /// unit whose count is zero. Example: 90061 becomes 1 day, leaving 3661, then 1 hour,
        /// leaving 61, then 1 minute and 1 second. 3600 gives only the hour part with a trailing
        /// space.
        /// </summary>
        private string getFormattedTime(Double seconds)
        {
            var time = "";

            // The cast truncates fractions toward zero; zero or negative input skips every branch
            // and returns an empty string.
            var secs = (int)seconds;

            var daySecs = 60*60*24;
            var days = secs/daySecs;
            if (days > 0)
            {
                time += days + Dependencies.localizationController["day_short"] + " ";
                secs -= days*daySecs;
            }

            var hourSecs = 60*60;
            var hours = secs/hourSecs;
            if (hours > 0)
            {
                time += hours + Dependencies.localizationController["hour_short"] + " ";
                secs -= hours*hourSecs;
            }

            var minutes = 60;
            var min = secs/minutes;
            if (min > 0)
            {
                time += min + Dependencies.localizationController["min_short"] + " ";
                secs -= min*minutes;
            }
            
            if (secs > 0)
                time += secs + Dependencies.localizationController["sec_short"];

            return time;
        }

        /// <summary>
        /// Each special entry is in the Special state with a gold icon background. It carries its
        /// model in specialModel and leaves purchasableObjectModel null. Its price comes straight
        /// from the model and its pack size is shown as text. It has no amount, lock message or
        /// grow data.
        /// </summary>
        private List<ShopItemViewModel> getSpecialItemModels<T>(List<T> generalModels) where T: ISpecialPurchasableItemModel
        {
            var itemModels = new List<ShopItemViewModel>();

            for (var index = 0; index < generalModels.Count; index++)
            {
                var generalModel = generalModels[index];

                var itemModel = new ShopItemViewModel(
                    0,
                    0,
                    ShopItemState.Special,
                    null,
                    generalModel,
                    generalModel.Kind,
                    generalModel.Kind,
                    generalModel.Kind,
                    IconBackgroundType.Gold, 
                    getItemDesctiption(generalModel.Kind),
                    null,
                    null,
                    getPriceViewModel(generalModel),
                    generalModel.PackSize.ToString(),
                    null,
                    null,
                    null,
                    false,
                    false,
                    false);

                itemModels.Add(itemModel);
            }

            return itemModels;
        }

        /// <summary>
        /// The localization key is the kind followed by "_desc".
        /// </summary>
        private string getItemDesctiption(string kind)
        {
            return Dependencies.localizationController[kind + "_desc"];
        }

        /// <summary>
        /// Produces the items for one list of purchasable objects. Each item gets a state, an
        /// amount string and a price from the player's level, the object's level/quantity tiers and
        /// the number already placed. The result lists draggable items, then locked items sorted by
        /// level, then completed items. displayNotificationForNewItems gates the new-item dot, and
        /// isDraggableSpecialItems replaces the state.
        /// </summary>
        private List<ShopItemViewModel> getItemModels<T>(List<T> generalModels, IPurchasableObjectController[] objectControllers, bool displayNotificationForNewItems, bool isDraggableSpecialItems = false) where T : PurchasableObjectGeneralModel
        {
            var itemModels = new List<ShopItemViewModel>();
            var draggableModels = new List<ShopItemViewModel>();
            var lockedModels = new List<ShopItemViewModel>();
            var completedModels = new List<ShopItemViewModel>();

            for (var index = 0; index < generalModels.Count; index++)
            {
                var generalModel = generalModels[index];
                // Models hidden from the shop produce no entry at all.
                if (!generalModel.DisplayInShop)
                    continue;

                var playerLevel = Dependencies.userController.Model.Level;
                var objectsNumber = Dependencies.worldController.getObjectsNumber(generalModel.Kind, objectControllers);

                LevelQuantityLimitModel prevLimit = null;
                LevelQuantityLimitModel currentLimit = null;
                // Tiers are read as ascending by level. prevLimit becomes the last tier at or
                // below the player's level and currentLimit the next one. Example: tiers (1,1),
                // (5,3), (10,5) at level 6 stop at i=2, giving prev (5,3) and current (10,5). Past
                // the last tier, prev is the last one and current stays null. Below the second
                // tier's level the loop picks tier 0 even if its level is above the player's,
                // which the Locked branch then catches.
                if (generalModel.LevelQuantityLimits != null)
                {
                    // A non-null tier list must have at least one entry, since index Count - 1 is
                    // read first.
                    prevLimit = generalModel.LevelQuantityLimits[generalModel.LevelQuantityLimits.Count - 1];
                    for (int i = 1; i < generalModel.LevelQuantityLimits.Count; i++)
                    {
                        if (playerLevel < generalModel.LevelQuantityLimits[i].Level)
                        {
                            prevLimit = generalModel.LevelQuantityLimits[i - 1];
                            currentLimit = generalModel.LevelQuantityLimits[i];
                            break;
                        }
                    }
                }

                ShopItemViewModel viewModel;

                ShopItemState state;
                ListType listType;

                var itemDescription = getItemDesctiption(generalModel.Kind);
                string lockMessage = null;
                string amount = null;
                string packSize = null;
                bool needLockIcon = false;
                bool needOkMark = false;
                int minItemLevel = 0;
                int orderBy = generalModel.OrderBy;

                // The price is computed for every item and then cleared in the Locked and Complete
                // branches, which hides the price view.
                ShopPriceViewModel? priceViewModel = getPriceViewModel(generalModel, objectControllers);

                // No tiers means no quantity cap.
                if (prevLimit == null)
                {
                    state = ShopItemState.DraggableInfinite;
                    listType = ListType.Draggable;
                }
                else if (playerLevel < prevLimit.Level)
                {
                    // The player has not reached the level of the tier that applies, so the item
                    // shows that level as its requirement.
                    state = ShopItemState.Locked;
                    listType = ListType.Locked;
                    lockMessage = Dependencies.localizationController["level_required"] + " " + prevLimit.Level;
                    needLockIcon = true;
                    priceViewModel = null;
                    minItemLevel = prevLimit.Level;
                }
                else
                {
                    // Shows owned versus allowed, for example "2/3".
                    amount = objectsNumber + "/" + prevLimit.Quantity;

                    // The cap is reached but a higher tier exists, so the item locks until that
                    // tier's level. The amount shows how many more it will allow: with tiers (5,3)
                    // and (10,5) that is "+2".
                    if (currentLimit != null && objectsNumber >= prevLimit.Quantity)
                    {
                        amount = "+" + (currentLimit.Quantity - prevLimit.Quantity);
                        state = ShopItemState.Locked;
                        listType = ListType.Locked;
                        lockMessage = Dependencies.localizationController["level_required"] + " " + currentLimit.Level;
                        needLockIcon = true;
                        priceViewModel = null;
                        minItemLevel = currentLimit.Level;
                    }
                    else if (objectsNumber == prevLimit.Quantity)
                    {
                        // Reached only when there is no higher tier, because the branch above
                        // takes that case. Owning more than the cap falls through to Draggable.
                        state = ShopItemState.Complete;
                        listType = ListType.Completed;
                        needOkMark = true;
                        priceViewModel = null;
                    }
                    else
                    {
                        state = ShopItemState.Draggable;
                        listType = ListType.Draggable;
                    }
                }

                var iconBackgroundType = generalModel.haveGoldPrice ? IconBackgroundType.Gold : IconBackgroundType.Simple;

                // Only the state is replaced; listType stays as computed, so the item's position
                // in the ordering is unchanged.
                if (isDraggableSpecialItems)
                {
                    state = ShopItemState.DraggableSpecial;
                }

                // The dot needs both the caller's flag and a non-null result from
                // castToLevelUnlockedModel for the user's current level model.
                var needDisplayNotification = displayNotificationForNewItems && generalModel.castToLevelUnlockedModel(Dependencies.userController.getCurrentLevelModel()) != null;

                viewModel = new ShopItemViewModel(
                    orderBy,
                    minItemLevel,
                    state,
                    generalModel,
                    null,
                    generalModel.Kind,
                    generalModel.Kind,
                    generalModel.Kind,
                    iconBackgroundType, 
                    itemDescription,
                    lockMessage,
                    amount,
                    priceViewModel,
                    packSize,
                    null,
                    null,
                    null,
                    needLockIcon,
                    needOkMark,
                    needDisplayNotification);

                if (listType == ListType.Draggable)
                    draggableModels.Add(viewModel);
                else if (listType == ListType.Locked)
                    lockedModels.Add(viewModel);
                else
                    completedModels.Add(viewModel);
            }

            // Draggable and completed items keep their source order. Locked items are ordered by
            // required level, then orderBy, and OrderBy keeps ties in source order.
            itemModels.AddRange(draggableModels);
            lockedModels = lockedModels.OrderBy(item => item.needLevel).ThenBy(item => item.orderBy).ToList();
            itemModels.AddRange(lockedModels);
            itemModels.AddRange(completedModels);

            return itemModels;
        }

        /// <summary>
        /// The price list is indexed by how many of the kind are already placed, clamped to its
        /// last entry. With prices for counts 0, 1 and 2, owning 1 picks the second price and
        /// owning 7 picks the last. The list needs at least one entry.
        /// </summary>
        private ShopPriceViewModel getPriceViewModel(PurchasableObjectGeneralModel model, IPurchasableObjectController[] objectControllers)
        {
            var priceList = model.Price;
            var objectsNumber = Dependencies.worldController.getObjectsNumber(model.Kind, objectControllers);

            var price = priceList[Mathf.Clamp(objectsNumber, 0, priceList.Count - 1)];
            var priceViewModel = new ShopPriceViewModel(price.Kind, price.AmountString);

            return priceViewModel;
        }

        /// <summary>
        /// Special items have a single fixed price, copied as its kind and amount string.
        /// </summary>
        private ShopPriceViewModel getPriceViewModel(ISpecialPurchasableItemModel model)
        {
            var priceViewModel = new ShopPriceViewModel(model.Price.Kind, model.Price.AmountString);

            return priceViewModel;
        }
    }
}
