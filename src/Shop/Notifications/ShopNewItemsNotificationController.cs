/*
 * Tracks, per shop tab, whether the shop holds items the player has not looked at, and announces
 * this through Appeared and Disappeared shop events. The three unwatched flags live in the
 * settings model. A level-up sets the flags for categories the new level unlocks, and tabViewed
 * clears the flag of a viewed tab; both save only when a flag changed. After every such call, and
 * on init, the flags are ORed and compared with the last announced state, so an event fires only
 * on a transition. The instance registers itself in the IoC container so other components can
 * resolve it lazily.
 */
using System.Collections.Generic;
using Controllers;
using Lazy;
using Models;
using Events;
using UIControllers;

namespace Shop.Notifications
{
    public class ShopNewItemsNotificationController : LoggableBehaviour
    {
        /// <summary>
        /// Last state announced through the events. It starts false, so the first check that finds
        /// any flag set fires Appeared.
        /// </summary>
        private bool notificationActive = false;

        private LazyDependency<ModelsDirectory> _modelsDirectory = new LazyDependency<ModelsDirectory>(true);
        protected ModelsDirectory modelsDirectory
        {
            get { return this._modelsDirectory.Force; }
        }

        private static LazyDependency<UserController> _userController = new LazyDependency<UserController>(true);
        public static UserController userController
        {
            get { return _userController.Force; }
        }

        private LazyDependency<ISettingsManager> _settingsManager = new LazyDependency<ISettingsManager>();
        protected ISettingsManager settingsManager
        {
            get { return this._settingsManager.Force; }
        }

        protected override void Awake()
        {
            base.Awake();
            // Registered in Awake so lazy lookups elsewhere, such as the shop controller's, can
            // find this instance.
            IoC.IoCContainer.RegisterInstance(this);
            this.Loggable = false;
        }

        void OnEnable()
        {
            // Subscribed only while enabled, so a level-up during a disabled period sets no flag.
            GameEvents.User[UserEventType.Levelup] += onLevelUpHandler;
        }

        void OnDisable()
        {
            GameEvents.User[UserEventType.Levelup] -= onLevelUpHandler;
        }

        void onLevelUpHandler()
        {
            LevelModel levelModel = userController.getCurrentLevelModel();
            updateSettings(levelModel);
        }

        /// <summary>
        /// Announces the stored state once; until this runs, no event fires before a level-up or a
        /// tab view triggers the check.
        /// </summary>
        public void init()
        {
            checkForNewItemsFromSettings();
        }

        /// <summary>
        /// Fires only on a change: with notificationActive false, passing true fires Appeared and
        /// flips the field, while passing true again only logs.
        /// </summary>
        private void setNotificationActive(bool hasUnlockedItems)
        {
            if (hasUnlockedItems && !this.notificationActive)
            {
                this.notificationActive = true;
                GameEvents.ShopNewItems[NotificationEventType.Appeared].fire();
                Log("setNotificationActive true");
            }
            else if (!hasUnlockedItems && this.notificationActive)
            {
                this.notificationActive = false;
                GameEvents.ShopNewItems[NotificationEventType.Disappeared].fire();
                Log("setNotificationActive false");
            }
            else
            {
                Log("setNotificationActive nothing");
            }
        }

        private void checkForNewItemsFromSettings()
        {
            SettingsModel settings = settingsManager.getSettings();

            bool hasUnlockedItems = 
                settings.haveUnwatchedAnimalsInShop ||
                settings.haveUnwatchedBuildingsInShop ||
                settings.haveUnwatchedPlantsInShop;

            this.setNotificationActive(hasUnlockedItems);
        }

        /// <summary>
        /// Reads the stored flag for a tab. Decor and Special have no flag and report false, and
        /// any other unlisted value throws.
        /// </summary>
        public bool tabUnwatched(ShopTabType tab)
        {
            SettingsModel settings = settingsManager.getSettings();
            switch(tab)
            {
                case ShopTabType.Animals:
                    return settings.haveUnwatchedAnimalsInShop;
                case ShopTabType.Buildings:
                    return settings.haveUnwatchedBuildingsInShop;
                case ShopTabType.Plants:
                    return settings.haveUnwatchedPlantsInShop;
                case ShopTabType.Decor:
                case ShopTabType.Special:
                    return false;
                default:
                    throw new System.Exception("not processed tab:" + tab);
            }
        }

        /// <summary>
        /// Flags are only ever set to true here, so a level-up that unlocks nothing leaves earlier
        /// unwatched flags in place. Each category is checked on its own, so one level can flag
        /// several tabs.
        /// </summary>
        void updateSettings(LevelModel levelModel)
        {
            SettingsModel settings = settingsManager.getSettings();
            bool settingChanged = false;

            List<LevelUnlockedModel> _unlockedModels = new List<LevelUnlockedModel>(3);

            if (ModelsDirectory.appendUnlockedItems<AnimalGeneralModel>(modelsDirectory.Animals, levelModel, _unlockedModels))
            {
                settings.haveUnwatchedAnimalsInShop = true;
                settingChanged = true;
                Log("settings haveUnwatchedAnimalsInShop true");
            }
            if (ModelsDirectory.appendUnlockedItems<BuildingGeneralModel>(modelsDirectory.Buildings, levelModel, _unlockedModels))
            {
                settings.haveUnwatchedBuildingsInShop = true;
                settingChanged = true;
                Log("settings haveUnwatchedBuildingsInShop true");
            }
            if (ModelsDirectory.appendUnlockedItems<SeedbedGeneralModel>(modelsDirectory.Seedbeds, levelModel, _unlockedModels))
            {
                settings.haveUnwatchedPlantsInShop = true;
                settingChanged = true;
                Log("settings haveUnwatchedPlantsInShop true");
            }

            // Saving is skipped when nothing was newly unlocked, but the check still runs so the
            // announced state matches the stored flags.
            if (settingChanged)
            {
                this.settingsManager.saveSettings(settings);
                Log("settingsChanged");
            }

            checkForNewItemsFromSettings();
        }

        /// <summary>
        /// Clears only the flag of the viewed tab; Decor, Special and other values match no case
        /// and change nothing.
        /// </summary>
        public void tabViewed(ShopTabType tabType)
        {
            SettingsModel settings = settingsManager.getSettings();

            bool settingsChanged = false;

            switch (tabType)
            {
                case ShopTabType.Animals:
                    if (settings.haveUnwatchedAnimalsInShop)
                    {
                        settings.haveUnwatchedAnimalsInShop = false;
                        settingsChanged = true;
                        Log("settings haveUnwatchedAnimalsInShop false");
                    }
                    break;
                case ShopTabType.Buildings:
                    if (settings.haveUnwatchedBuildingsInShop)
                    {
                        settings.haveUnwatchedBuildingsInShop = false;
                        settingsChanged = true;
                        Log("settings haveUnwatchedBuildingsInShop false");
                    }
                    break;
                case ShopTabType.Plants:
                    if (settings.haveUnwatchedPlantsInShop)
                    {
                        settings.haveUnwatchedPlantsInShop = false;
                        settingsChanged = true;
                        Log("settings haveUnwatchedPlantsInShop false");
                    }
                    break;
            }

            if (settingsChanged)
            {
                this.settingsManager.saveSettings(settings);
                Log("settingsChanged");
            }

            checkForNewItemsFromSettings();
        }
    }
}
