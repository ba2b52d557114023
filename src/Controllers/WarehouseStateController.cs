/*
 * Tracks how full the warehouse is. WarehouseStateModel holds Load (goods stored), ReservedLoad
 * (stored plus promised) and TotalCapacity, which comes from the building-upgrade row for the
 * storage's current level. Overflow checks compare ReservedLoad plus the new weight against
 * capacity, so reservations take up space before goods arrive. Callers either reserve and later
 * storeReserved, or store in one step. Unload lowers both counters. initialize must run first
 * because it creates Model, and refreshModel runs again after the storage is built or its capacity
 * is extended.
 */
using System;
using Models;
using UIControllers;
using Events;
using Utils;
using Lazy;

namespace Controllers
{

    public class WarehouseStateControllerException : Exception
    {
        public WarehouseStateControllerException(String message)
            : base(message)
        {

        }
    }

    public class WarehouseStateController : Dependent, INotEnoughtResourcesContext
    {
        public const String WAREHOUSE_KIND = "bl_storage";


        private LazyDependency<StorageController> _storageController = new LazyDependency<StorageController>(true);
        private LazyDependency<ModelsDirectory> _modelsDirectory = new LazyDependency<ModelsDirectory>(true);
        private LazyDependency<FlyingMessageController> _flyingMessageController = new LazyDependency<FlyingMessageController>(false);
        private LazyDependency<WarehouseUIController> _warehouseUIController = new LazyDependency<WarehouseUIController>(false);
        private LazyDependency<UserController> _userController = new LazyDependency<UserController>(true);
        private LazyDependency<WorldController> _worldController = new LazyDependency<WorldController>(false);


        
        public WarehouseStateModel Model { get; private set; }

        protected StorageController storageController
        {
            get { return _storageController.Force; }
        }

        protected ModelsDirectory modelsDirectory
        {
            get { return _modelsDirectory.Force; }
        }

        protected FlyingMessageController flyingMessageController
        {
            get { return _flyingMessageController.Force; }
        }

        protected WarehouseUIController warehouseUIController
        {
            get { return _warehouseUIController.Force; }
        }

        protected UserController userController
        {
            get { return _userController.Force; }
        }

        protected WorldController worldController
        {
            get { return _worldController.Force; }
        }


        public void initialize()
        {
            Model = new WarehouseStateModel();

            Model.Load = 0;

            Model.ReservedLoad = 0;

            refreshModel();
        }

        private void refreshModel()
        {
            // The cached storage dependency is invalidated before being read, so each refresh
            // resolves the StorageController again.
            _storageController.invalidate();

            if (storageController == null || !storageController.Built)
            {
                // Without a built storage the capacity is Int32.MaxValue, so couldBeStored passes
                // for any amount that does not overflow the sum.
                Model.TotalCapacity = Int32.MaxValue;
            }
            else
            {
                int currentWarehouseLevel = storageController.Model.Level;
                // Rows are matched on kind and level. The current level's row is read without a
                // null check, so it must exist once the storage is built.
                BuildingUpgradeModel currentLevelUpgrade = modelsDirectory.BuildingUpgrades.Find(upgrade => upgrade.Kind == WAREHOUSE_KIND && upgrade.Level == currentWarehouseLevel);
                BuildingUpgradeModel nextLevelUpgrade = modelsDirectory.BuildingUpgrades.Find(upgrade => upgrade.Kind == WAREHOUSE_KIND && upgrade.Level == currentWarehouseLevel + 1);

                Model.TotalCapacity = currentLevelUpgrade.Capacity;
                // At the top level there is no next row, so NextLevelCapacity repeats the current
                // capacity and UpgradePrice becomes null.
                Model.NextLevelCapacity = nextLevelUpgrade != null ? nextLevelUpgrade.Capacity : currentLevelUpgrade.Capacity;
                Model.UpgradePrice = nextLevelUpgrade != null ? nextLevelUpgrade.Price : null;
            }
        }

        public Boolean couldBeStored(Int32 amount)
        {
            // Compares against ReservedLoad, not Load. For example, with 90 reserved and capacity
            // 100, an amount of 10 fits and 11 does not.
            return Model.ReservedLoad + amount <= Model.TotalCapacity;
        }

        public Boolean couldBeStored(IResource resource)
        {
            return this.couldBeStored(resource.Amount);
        }

        private void checkOverflow(Int32 amount)
        {
            // On overflow the storage plays its over-capacity animation, then the exception aborts
            // the caller before any counter changes.
            if (!this.couldBeStored(amount))
            {
                storageController.ShowOverAnimation();
                throw new WarehouseStateControllerException("Overflow");
            }
        }

        public void reserve(IResource resource, Boolean skipOverflowCheck = false)
        {
            // The resource is cast to IWarehouseResource. Resources that are not warehouse
            // resources become null and are ignored by the overload.
            reserve(resource as IWarehouseResource, false);
        }

        public void reserve(IWarehouseResource resource, Boolean skipOverflowCheck = false)
        {
            if (resource != null)
            {
                // Weights of zero or less skip the check but are still added to ReservedLoad.
                if (!skipOverflowCheck && resource.Weight > 0)
                {
                    this.checkOverflow(resource.Weight);
                }
                Model.ReservedLoad += resource.Weight;
            }

        }

        public void store(IResource resource, Boolean skipOverflowCheck = false)
        {
            store(resource as IWarehouseResource, skipOverflowCheck);
        }

        public void store(IWarehouseResource resource, Boolean skipOverflowCheck = false)
        {
            if (resource != null)
            {
                if (!skipOverflowCheck && resource.Weight > 0)
                {
                    this.checkOverflow(resource.Weight);
                }
                // Raising both counters makes a single store equal to reserve followed by
                // storeReserved.
                Model.ReservedLoad += resource.Weight;
                Model.Load += resource.Weight;
            }
        }

        public void storeReserved(IResource resource)
        {
            storeReserved(resource as IWarehouseResource);
        }

        public void storeReserved(IWarehouseResource resource)
        {
            if (resource != null)
            {
                // Only Load moves here, because ReservedLoad was already raised by the matching
                // reserve.
                Model.Load += resource.Weight;
            }
        }

        public void unload(IResource resource)
        {
            unload(resource as IWarehouseResource);
        }

        public void unload(IWarehouseResource resource)
        {
            if (resource != null)
            {
                // Both counters drop by the same weight. The Unload event then tells listeners
                // that space was freed.
                Model.Load -= resource.Weight;
                Model.ReservedLoad -= resource.Weight;
                GameEvents.Warehouse[WarehouseEventType.Unload].fire();
            }
        }

        public void capacityExtended()
        {
            // Capacity is recomputed before the UI refresh so the UI reads the new TotalCapacity.
            // The Unload event is fired again so listeners re-check free space.
            refreshModel();
            warehouseUIController.refreshCapacity();
            GameEvents.Warehouse[WarehouseEventType.Unload].fire();
        }



        #region INotEnoughtResourcesContext

        public void resourcesForGoldBeforeDialogDisplayed()
        {
        }

        public void resourcesForGoldBought()
        {
        }

        public void resourcesForGoldCanceled()
        {
        }

        /// <summary>
        /// This context asks for no dialog, and its three callbacks do nothing.
        /// </summary>
        public bool ShouldDisplayDialog
        {
            get { return false; }
        }

        #endregion

        public void extendCapacity()
        {
            if (!Model.MaxCapacityReached)
            {
                //Инициируем транзакции на списание с пользователя и зачисление на склад
                try
                {
                    // The charge runs before the upgrade request, so the request is sent only when
                    // charging does not throw.
                    userController.charge(Model.UpgradePrice, this);
                    new UpgradeBuildingRequest().run(storageController);
                }
                catch (UserControllerResourceException e)
                {
                    // A resource shortfall buys the missing resources for gold and then retries.
                    // buyResourcesForGold rethrows if that purchase fails, which ends the retry
                    // instead of looping.
                    worldController.buyResourcesForGold(e.Resources);
                    extendCapacity();
                }
            }
        }

        public void storageBuilt()
        {
            refreshModel();
        }


        public Boolean nearlyFull
        {
            get
            {
                // True once RestCapacity, as computed by the model, is 5 or less.
                return Model.RestCapacity <= 5;
            }
        }
    }

}
