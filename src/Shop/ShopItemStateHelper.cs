/*
 * Works out a single item's shop state outside the full shop build, using the player's level and
 * the number of objects already placed. getCurrentLimit picks the applicable level/quantity tier,
 * getItemState maps that tier to a state, and the generic overload ties both together for a kind
 * looked up by name.
 */
using System.Collections.Generic;
using Models;
using Controllers;
using Lazy;
using UIControllers;

namespace Shop
{
    public class ShopItemStateHelper
    {
        private static LazyDependency<WorldController> _worldController = new LazyDependency<WorldController>();
        private static LazyDependency<UserController> _userController = new LazyDependency<UserController>(true);

        protected static WorldController worldController { get { return _worldController.Force; } }
        protected static UserController userController { get { return _userController.Force; } }

        /// <summary>
        /// Picks the last tier whose successor's level is above the player's level, or the last
        /// tier if none is. This is the same search ShopDataProvider uses for prevLimit. Returns
        /// null when the model has no tiers; a non-null list must not be empty.
        /// </summary>
        public static LevelQuantityLimitModel getCurrentLimit(PurchasableObjectGeneralModel generalModel)
        {
            var currentPlayerLevel = userController.Model.Level;
            LevelQuantityLimitModel currentLimit = null;

            if (generalModel.LevelQuantityLimits != null)
            {
                currentLimit = generalModel.LevelQuantityLimits[generalModel.LevelQuantityLimits.Count - 1];
                for (var i = 1; i < generalModel.LevelQuantityLimits.Count; i++)
                {
                    if (currentPlayerLevel < generalModel.LevelQuantityLimits[i].Level)
                    {
                        currentLimit = generalModel.LevelQuantityLimits[i - 1];
                        break;
                    }
                }
            }

            return currentLimit;
        }

        /// <summary>
        /// Checks run in this order: no tier, level too low, quantity exactly reached, otherwise
        /// draggable. Unlike the shop list, reaching the cap when a higher tier exists gives
        /// Complete here, and the extra states set there (locked-for-next-tier, DraggableSpecial)
        /// never appear.
        /// </summary>
        public static ShopItemState getItemState(PurchasableObjectGeneralModel generalModel, LevelQuantityLimitModel currentLimit, IPurchasableObjectController[] objectControllers)
        {
            var currentPlayerLevel = userController.Model.Level;
            var currentObjectsQuantity = worldController.getObjectsNumber(generalModel.Kind, objectControllers);

            if (currentLimit == null)
                return ShopItemState.DraggableInfinite;

            if (currentPlayerLevel < currentLimit.Level)
                return ShopItemState.Locked;

            if (currentObjectsQuantity == currentLimit.Quantity)
                return ShopItemState.Complete;

            return ShopItemState.Draggable;
        }

        /// <summary>
        /// The kind must exist in the list, otherwise Find returns null and getCurrentLimit
        /// dereferences it. World objects are fetched again on every call.
        /// </summary>
        public static ShopItemState getItemState<T>(List<T> generalModels, string kind) where T : PurchasableObjectGeneralModel
        {
            var generalModel = generalModels.Find(m => m.Kind == kind);
            var currentLimit = getCurrentLimit(generalModel);

            var objectControllers = worldController.getPurchasableObjects();

            return getItemState(generalModel, currentLimit, objectControllers);
        }
    }
}
