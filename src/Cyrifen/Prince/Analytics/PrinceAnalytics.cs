/*
 * Turns user progress events into analytics calls. While the component is enabled, it listens for
 * stage and level-up events. Selected tutorial stages become numbered event tokens, and level-ups
 * within a range become per-level events. Every level-up is also sent as a level. The instance
 * registers itself in the IoC container so purchase tracking can be forwarded through it.
 */
using System.Collections.Generic;
using Controllers;
using Events;
using IoC;
using Lazy;
using UnityEngine;

namespace Cyrifen.Prince.Analytics
{
    public class PrinceAnalytics : MonoBehaviour
    {
        private static Dictionary<string, int> stageNumbers;

        private LazyDependency<Analytics> _analytics = new LazyDependency<Analytics> (false);
        private LazyDependency<UserController> _userController = new LazyDependency<UserController> (true);

        protected Analytics analytics {
            get {
                return _analytics.Force;
            }
        }

        protected UserController userController {
            get {
                return _userController.Force;
            }
        }

        void Awake ()
        {
            IoCContainer.RegisterInstance<PrinceAnalytics> (this);
        }

        void OnEnable ()
        {
            // Each subscription is removed in OnDisable, so a disabled component receives no
            // events.
            GameEvents.User [UserEventType.Stage] += stageHandler;
            GameEvents.User [UserEventType.Levelup] += levelUpHandler;
        }

        void OnDisable ()
        {
            GameEvents.User [UserEventType.Stage] -= stageHandler;
            GameEvents.User [UserEventType.Levelup] -= levelUpHandler;
        }

        private void stageHandler (string stage)
        {
            string eventToken = null;
            // Matching ignores case through ToLower, e.g. "B_Wheat_Harvested3" yields
            // "4WheatCollected". A null stage throws here.
            switch (stage.ToLower ())
            {
                case "a_rose_planted":
                    //intro: посадил розу
                    eventToken = "1RosePlanted";
                    break;
                case "b_house_building_start":
                    //дом строится
                    eventToken = "2HouseBuildingStart";
                    break;
                case "b_buyseedbed_reward_collected":
                    //грядка куплена
                    eventToken = "3BuySeedbed";
                    break;
                case "b_wheat_harvested3":
                    // пшеницу 3 раза собрал
                    eventToken = "4WheatCollected";
                    break;
                case "c_fox_scope_reward_collected":
                    //подарок с прицелом собран
                    eventToken = "5TutorialDone";
                    break;

                // Stages without a mapping send nothing.
                default:
                    return;
            }
            analytics.trackEvent (eventToken);
        }

        private void levelUpHandler ()
        {
            int level = userController.Model.Level;
            // The range is inclusive: level 7 sends "Levelup7", while level 4 or 16 sends only the
            // trackLevel call below.
            if (level >= 5 && level <= 15)
            {
                string eventToken = "Levelup" + level;
                analytics.trackEvent (eventToken);
            }
            // Runs for every level-up, whatever the level.
            analytics.trackLevel (level);
        }


        /// <summary>
        /// Passes the arguments unchanged to Analytics.trackPurchase.
        /// </summary>
        public void trackPurchase (string priceAmount, string priceCurrency, string productId)
        {
            analytics.trackPurchase (priceAmount, priceCurrency, productId);
        }
    }
}
