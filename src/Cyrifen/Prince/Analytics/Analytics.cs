/*
 * Sends level, event and purchase tracking to AppsFlyer and Facebook, each service behind its own
 * flag that Awake turns on. Awake also registers the instance in the IoC container so other code
 * can resolve it. Purchases go to both services, and only the Facebook path parses the amount to a
 * float. When the app resumes, activation is reported to Facebook.
 */
using System.Collections.Generic;
using Controllers;
using IoC;
using Lazy;
using UnityEngine;

namespace Cyrifen.Prince.Analytics
{
    public class Analytics : MonoBehaviour
    {
        /// <summary>
        /// Both flags are set true in Awake and are not changed anywhere else in this class.
        /// </summary>
        private bool fbEnabled;
        private bool appsFlyerEnabled;

        private LazyDependency<AppsFlyerController> _appsFlyerController = new LazyDependency<AppsFlyerController> (false);

        protected AppsFlyerController appsFlyerController {
            get {
                return _appsFlyerController.Force;
            }
        }

        void Awake ()
        {
            IoCContainer.RegisterInstance<Analytics> (this);

            fbEnabled = true;
            appsFlyerEnabled = true;
        }

        /// <summary>
        /// Levels go to AppsFlyer only, and named events go to Facebook only.
        /// </summary>
        public void trackLevel (int level)
        {
            if (appsFlyerEnabled) {
                appsFlyerController.trackLevel (level);
            }

            Debug.LogFormat ("--->>> {0}.trackLevel end, level:{1}", this, level);
        }

        public void trackEvent (string ev)
        {
            if (fbEnabled) {
                Facebook.Unity.FB.LogAppEvent (ev);
            }

            Debug.LogFormat ("--->>> {0}.trackEvent end, ev:{1}", this, ev);
        }

        public void trackPurchase (string priceAmount, string priceCurrency, string productId)
        {
            if (appsFlyerEnabled) {
                trackPurchaseAppsFlyer (priceAmount, priceCurrency, productId);
            }

            if (fbEnabled) {
                trackPurchaseFB (priceAmount, priceCurrency, productId);
            }

            Debug.LogFormat ("--->>> {0}.trackPurchase end, priceAmount:{1}; priceCurrency:{2}; productId:{3}", this, priceAmount, priceCurrency, productId);
        }

        private void trackPurchaseAppsFlyer (string priceAmount, string priceCurrency, string productId)
        {
            // The controller takes the product id first and the amount last, the reverse of this
            // method's parameter order.
            appsFlyerController.trackPurchase (productId, priceCurrency, priceAmount);

            Debug.LogFormat ("--->>> {0}.trackPurchaseAppsFlyer end, priceAmount:{1}; priceCurrency:{2}; productId:{3}", this, priceAmount, priceCurrency, productId);
        }

        private void trackPurchaseFB (string priceAmount, string priceCurrency, string productId)
        {
            // float.Parse uses the current culture and throws on text it cannot read, which skips
            // the Facebook call and the log below. For example, "0.99" becomes 0.99f under a
            // culture that uses a dot as the decimal separator.
            float price = float.Parse (priceAmount);

            var eventData = new Dictionary<string, object> ();
            // The product id travels as the only extra parameter of the purchase event.
            eventData ["productId"] = productId;

            Facebook.Unity.FB.LogPurchase (price, priceCurrency, eventData);

            Debug.LogFormat ("--->>> {0}.trackPurchaseFB end, amount:{1}; currency:{2}; productId:{3}", this, price, priceCurrency, productId);
        }

        void OnApplicationPause (bool pauseStatus)
        {
            // Unity passes true when the app pauses and false when it resumes.
            if (pauseStatus) {
                onAppPause ();
            } else {
                onAppResume ();
            }
        }

        private void onAppPause ()
        {
        }

        private void onAppResume ()
        {
            if (fbEnabled) {
                Facebook.Unity.FB.ActivateApp ();
            }

            Debug.LogFormat ("--->>> {0}.onAppResume end", this);
        }
    }

}
