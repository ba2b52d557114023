/*
 * Runs in-app purchases of nine consumable packs through Unity IAP. Start calls
 * InitializePurchasing only while the static store controller is still unset, and the store
 * answers through the IStoreListener callbacks. The Buy_ methods start a purchase via
 * BuyProductID. ProcessPurchase then extracts a product id, receipt and transaction id from the
 * platform receipt and starts a coroutine that waits for SetReady(true) before handing them to
 * MobilePaymentRequest. Every purchase is left pending, so it must later be confirmed with
 * CommitTransaction, CommitTransactions or CommitAllTransactions, which match stored receipts
 * against transaction ids.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using ExternalUtils.JSON;
using IoC;
using Utils;

/// <summary>
/// Purchaser controller.
/// Detail info: http://docs.unity3d.com/Manual/UnityIAP.html
/// </summary>
namespace Controllers {
	/// <summary>
	/// Interface for clients that want button in the application to buy certains items.
	/// </summary>
	public class PurchaserController : DependentBehaviour, IStoreListener {
		/// <summary>
		/// Each product id serves both as the catalog id and, through the IDs table in the
		/// constructor, as the store-specific id on Google Play and the Apple App Store.
		/// </summary>
		public const string STARDUST_PACK_1_PRODUCT_ID = "ru.cyrifen.thelittleprince.stardust1";
		public const string STARDUST_PACK_2_PRODUCT_ID = "ru.cyrifen.thelittleprince.stardust2";
		public const string STARDUST_PACK_3_PRODUCT_ID = "ru.cyrifen.thelittleprince.stardust3";
		
		public const string GOLDS_PACK_1_PRODUCT_ID = "ru.cyrifen.thelittleprince.gold1";
		public const string GOLDS_PACK_2_PRODUCT_ID = "ru.cyrifen.thelittleprince.gold2";
		public const string GOLDS_PACK_3_PRODUCT_ID = "ru.cyrifen.thelittleprince.gold3";
		
		public const string COINS_PACK_1_PRODUCT_ID = "ru.cyrifen.thelittleprince.coin1";
		public const string COINS_PACK_2_PRODUCT_ID = "ru.cyrifen.thelittleprince.coin2";
		public const string COINS_PACK_3_PRODUCT_ID = "ru.cyrifen.thelittleprince.coin3";

		/// <summary>
		/// Keys of the dictionary built by getPayloadDetails; ProcessPurchase and CommitTransaction
		/// read entries back under these keys.
		/// </summary>
		private const string PRODUCT_ID_KEY = "ProductId";
		private const string RECEIPT_KEY = "Receipt";
		private const string TRANSACTION_ID_KEY = "TransactionId";
		
		/// <summary>
		/// Static, so they outlive this component and are shared by every PurchaserController; they
		/// are set only in OnInitialized, and IsInitialized needs both to be non-null.
		/// </summary>
		private static IStoreController m_StoreController = null;
		private static IExtensionProvider m_StoreExtensionProvider = null;

		private PurchaserProduct[] consumableProducts;

		/// <summary>
		/// Gate for mobilePaymentCor: pending payment coroutines wait one frame at a time until
		/// SetReady(true) is called.
		/// </summary>
		private bool ready = false;

		private bool _failPurchasesEnabled;
		/// <summary>
		/// The setter stores false in any non-debug build, whatever is assigned; when true,
		/// mobilePaymentCor prefixes the product id or receipt it sends with the text from
		/// getFailPrefix.
		/// </summary>
		public bool failPurchasesEnabled {
			get {
				return _failPurchasesEnabled;
			} set {
				_failPurchasesEnabled = Debug.isDebugBuild && value;
				Debug.Log ("--->>> changed failPurchasesEnabled:" + failPurchasesEnabled);
			}
		}

		public PurchaserController () {
			// Nine consumable definitions, each registering the same id for Google Play and the
			// Apple App Store; InitializePurchasing adds them all to the store configuration.
			consumableProducts = new PurchaserProduct[] {
				new PurchaserProduct (STARDUST_PACK_1_PRODUCT_ID, new IDs () {
					{ STARDUST_PACK_1_PRODUCT_ID, GooglePlay.Name },
					{ STARDUST_PACK_1_PRODUCT_ID, AppleAppStore.Name },
				}),
				new PurchaserProduct (STARDUST_PACK_2_PRODUCT_ID, new IDs () {
					{ STARDUST_PACK_2_PRODUCT_ID, GooglePlay.Name },
					{ STARDUST_PACK_2_PRODUCT_ID, AppleAppStore.Name },
				}),
				new PurchaserProduct (STARDUST_PACK_3_PRODUCT_ID, new IDs () {
					{ STARDUST_PACK_3_PRODUCT_ID, GooglePlay.Name },
					{ STARDUST_PACK_3_PRODUCT_ID, AppleAppStore.Name },
				}),
				new PurchaserProduct (GOLDS_PACK_1_PRODUCT_ID, new IDs () {
					{ GOLDS_PACK_1_PRODUCT_ID, GooglePlay.Name },
					{ GOLDS_PACK_1_PRODUCT_ID, AppleAppStore.Name },
				}),
				new PurchaserProduct (GOLDS_PACK_2_PRODUCT_ID, new IDs () {
					{ GOLDS_PACK_2_PRODUCT_ID, GooglePlay.Name },
					{ GOLDS_PACK_2_PRODUCT_ID, AppleAppStore.Name },
				}),
				new PurchaserProduct (GOLDS_PACK_3_PRODUCT_ID, new IDs () {
					{ GOLDS_PACK_3_PRODUCT_ID, GooglePlay.Name },
					{ GOLDS_PACK_3_PRODUCT_ID, AppleAppStore.Name },
				}),
				new PurchaserProduct (COINS_PACK_1_PRODUCT_ID, new IDs () {
					{ COINS_PACK_1_PRODUCT_ID, GooglePlay.Name },
					{ COINS_PACK_1_PRODUCT_ID, AppleAppStore.Name },
				}),
				new PurchaserProduct (COINS_PACK_2_PRODUCT_ID, new IDs () {
					{ COINS_PACK_2_PRODUCT_ID, GooglePlay.Name },
					{ COINS_PACK_2_PRODUCT_ID, AppleAppStore.Name },
				}),
				new PurchaserProduct (COINS_PACK_3_PRODUCT_ID, new IDs () {
					{ COINS_PACK_3_PRODUCT_ID, GooglePlay.Name },
					{ COINS_PACK_3_PRODUCT_ID, AppleAppStore.Name },
				}),
			};
		}
		
		protected override void Awake() {
			base.Awake ();
			// Registers this component in the IoC container so other code can resolve it by type.
			IoCContainer.RegisterInstance<PurchaserController>(this);
			this.Loggable = true;
			Debug.Log ("--->>> failPurchasesEnabled:" + failPurchasesEnabled);
		}
		
		protected override void Start() {
			base.Start ();
			// Skips initialization when an earlier instance already received a store controller,
			// since that field is static.
			if (m_StoreController == null) {
				InitializePurchasing ();
			}
		}
		
		public void InitializePurchasing() {
			// Returns early once OnInitialized has run; otherwise initialization is asynchronous
			// and finishes in OnInitialized or OnInitializeFailed.
			if (IsInitialized()) {
				return;
			}
			
			ConfigurationBuilder builder = ConfigurationBuilder.Instance (
				StandardPurchasingModule.Instance());
			
			foreach (PurchaserProduct purchaserProduct in consumableProducts) {
				builder.AddProduct (purchaserProduct.ProductId, ProductType.Consumable, purchaserProduct.StoreIDs);
			}
			
			UnityPurchasing.Initialize (this, builder);
		}
		
		public bool IsInitialized() {
			return m_StoreController != null && m_StoreExtensionProvider != null;
		}
		
		private void BuyProductID(string productId) {
			// Only starts the purchase; the outcome arrives later in ProcessPurchase or
			// OnPurchaseFailed. An uninitialized store, an unknown or unavailable product, or any
			// exception is only logged, so callers get no failure signal.
			try {
				if (IsInitialized()) {
					Product product = m_StoreController.products.WithID (productId);
					
					if (product != null && product.availableToPurchase) {
						Log (string.Format ("Purchasing product asychronously: '{0}'", product.definition.id));
						m_StoreController.InitiatePurchase (product);
					} else {
						Log ("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
					}
				} else {
					Log ("BuyProductID FAIL. Not initialized.");
				}
			} catch (Exception e) {
				Log ("BuyProductID: FAIL. Exception during purchase. " + e);
			}
		}
		
		// Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google.
		// Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
		public void RestorePurchases() {
			if (!IsInitialized ()) {
				Log ("RestorePurchases FAIL. Not initialized.");
				return;
			}
			
			// Restoring is attempted only on iOS and macOS players; the callback reports only
			// whether the restore request itself succeeded.
			if (Application.platform == RuntimePlatform.IPhonePlayer || 
			    Application.platform == RuntimePlatform.OSXPlayer) {
				Log ("RestorePurchases started ...");
				var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions> ();
				apple.RestoreTransactions ((result) => {
					Log ("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
				});
			} else {
				Log ("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
			}
		}
		
		//  
		// --- IStoreListener
		//
		public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
			// Storing both values makes IsInitialized true, which BuyProductID and
			// RestorePurchases check; the Commit methods and GetPriceInfo use m_StoreController
			// directly.
			Log ("OnInitialized: PASS");
			
			// Overall Purchasing system, configured with products for this application.
			m_StoreController = controller;
			// Store specific subsystem, for accessing device-specific store features.
			m_StoreExtensionProvider = extensions;
		}
		
		/// <summary>
		/// Only logs; the static fields stay null, so IsInitialized remains false and a later Start
		/// on a new instance tries again.
		/// </summary>
		public void OnInitializeFailed(InitializationFailureReason error) {
			Log ("OnInitializeFailed InitializationFailureReason:" + error);
		}
		
		public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
			// A consumable product has been purchased by this user.
			Product purchasedProduct = args.purchasedProduct;
			// Only products known to the store controller are forwarded for payment; unrecognized
			// ones are logged.
			if (m_StoreController.products.WithID (purchasedProduct.definition.id) != null) {
				Log (string.Format ("ProcessPurchase: PASS. Product: '{0}'", purchasedProduct.definition.id));
				Log (string.Format ("ProcessPurchase: PASS. Product: '{0}'", "receipt:" + purchasedProduct.receipt));
				Log (string.Format ("ProcessPurchase: PASS. Product: '{0}'", "transactionID:" + purchasedProduct.transactionID));
				
				// storeSpecificId is the id the IDs table mapped for the current store, here the
				// same string as the catalog id.
				string marketProductId = purchasedProduct.definition.storeSpecificId;
				
				// On iOS the product id is marketProductId itself, while on Android it comes from
				// the receipt's inner json; see getIOSPayloadDetails and getAndroidPayloadDetails.
				Dictionary<string, string> payloadDetails = getPayloadDetails (marketProductId, purchasedProduct.receipt);
				string productId = payloadDetails [PRODUCT_ID_KEY];
				string receipt = payloadDetails [RECEIPT_KEY];
				string transactionId = payloadDetails [TRANSACTION_ID_KEY];

				StartCoroutine (mobilePaymentCor (marketProductId, productId, receipt, transactionId));
			} else {
				Log (string.Format ("ProcessPurchase: FAIL. Unrecognized product: '{0}'", purchasedProduct.definition.id));
			}
			
			// Pending tells Unity IAP not to finish the transaction; it stays unconfirmed until
			// ConfirmPendingPurchase is called by one of the Commit methods.
			return PurchaseProcessingResult.Pending;
		}

		public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
			// A product purchase attempt did not succeed. Check failureReason for more detail. 
			Log (string.Format ("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", 
			                    product.definition.storeSpecificId, failureReason));
		}

		public void SetReady(bool ready) {
			// Opens or closes the gate that mobilePaymentCor polls; coroutines already waiting
			// resume on the next frame after ready becomes true.
			this.ready = ready;
			Log ("PurchaserController. ready=" + this.ready);
		}
		
		private Dictionary<string, string> getPayloadDetails(string marketProductId, string data) {
			// Chooses the receipt parser by runtime platform; on any platform other than iPhone or
			// Android it returns null.
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				return getIOSPayloadDetails (marketProductId, data);
			} else if(Application.platform == RuntimePlatform.Android) {
				return getAndroidPayloadDetails (data);
			}

			return null;
		}

		private string getFailPrefix() {
			// Text that mobilePaymentCor prepends when failPurchasesEnabled is on, so the altered
			// data carries the app version and build type.
			return string.Format ("Prefix for fail purchase (app version:{0}; isDebugBuild:{1}).", Application.version, Debug.isDebugBuild);
		}

		private Dictionary<string, string> getIOSPayloadDetails(string marketProductId, string data) {
			// Parses the receipt JSON and takes its Payload and TransactionID string fields; the
			// product id is the market id passed in, unchanged.
			Dictionary<string, string> result = new Dictionary<string, string> ();
			
			JSONObject itemData = new JSONObject (data);
			
			string productId = marketProductId;
			string receiptPayload = itemData ["Payload"].str;
			string transactionID = itemData ["TransactionID"].str;
			
			result.Add(PRODUCT_ID_KEY, productId);
			result.Add(RECEIPT_KEY, receiptPayload);
			result.Add(TRANSACTION_ID_KEY, transactionID);
			
			return result;
		}
		
		private Dictionary<string, string> getAndroidPayloadDetails(string receiptData) {
			// Unpacks a nested receipt: the Payload field is itself a JSON string whose json field
			// is another JSON string, so each level is serialized, stripped of its surrounding
			// quotes and unescaped before being parsed again. The product id entry holds the whole
			// inner json object as text, the receipt entry the signature field, and the
			// transaction id the purchaseToken field.
			Dictionary<string, string> result = new Dictionary<string, string> ();
			
			string receiptPayloadPath = "Payload";
			string productObjectPath = "json";
			string signaturePath = "signature";
			
			JSONObject itemData = new JSONObject (receiptData);
			string payloadString = itemData [receiptPayloadPath].ToString ();
			payloadString = getStringForJSONObject (payloadString);
			
			JSONObject payloadData = new JSONObject (payloadString);
			string jsonString = payloadData [productObjectPath].ToString ();
			jsonString = getStringForJSONObject (jsonString);
			
			JSONObject jsonData = new JSONObject (jsonString);
			string productId = jsonData.ToString ();
			string receiptPayload = payloadData [signaturePath].ToString ();
			string transactionId = jsonData ["purchaseToken"].ToString ();
			
			result.Add(PRODUCT_ID_KEY, productId);
			result.Add(RECEIPT_KEY, receiptPayload);
			result.Add(TRANSACTION_ID_KEY, transactionId);

			return result;
		}
		
		private string getStringForJSONObject(string s) {
			// Turns a JSON string value printed by ToString back into parseable JSON text; the
			// quotes are stripped before jsonUnescape runs.
			string result = s;
			result = deleteDoubleQuotesFromFirstAndLastPos (result);
			result = replaceBackslashes (result);
			return result;
		}
		
		private string deleteDoubleQuotesFromFirstAndLastPos(string s) {
			// Removes one leading and one trailing double quote if present: "abc" becomes abc,
			// while abc stays abc.
			string result = s;
			int index = 0;
			if (result [index] == '"') {
				result = result.Remove (index, 1);
			}
			index = result.Length - 1;
			if (result [index] == '"') {
				result = result.Remove (index, 1);
			}
			return result;
		}
		
		private string replaceBackslashes(string s) {
			string result = s;
			result = result.jsonUnescape ();
			return result;
		}
		
		private IEnumerator mobilePaymentCor (string marketProductId, string productId, string receipt, string transactionId) {
			// Polls ready every frame before sending, so purchases that arrive early wait here as
			// coroutines instead of being dropped.
			while (!ready) {
				yield return null;
			}
			Log ("PurchaserController. wait end");
			// In debug builds with the switch on, Android gets the prefix on productId and iPhone
			// on receipt; other platforms send unchanged data.
			if (Debug.isDebugBuild && failPurchasesEnabled) {
				switch (Application.platform) {
					case RuntimePlatform.Android:
						productId = getFailPrefix () + productId;
						Debug.Log ("--->>> Changed purchase data for fail, productId:" + productId);
						break;
					case RuntimePlatform.IPhonePlayer:
						receipt = getFailPrefix () + receipt;
						Debug.Log ("--->>> Changed purchase data for fail, receipt:" + receipt);
						break;
				}
			}
			new MobilePaymentRequest ().run (marketProductId, productId, receipt, transactionId);
		}

		/**
		 * call [store ConfirmPendingPurchase:transaction];
		 * @param transactionId transaction Identifier
		 * @return Product to commit transaction with overral transaction Indentifier, if MobilePaymentRequest when response is success. 
		 */
		public Product CommitTransaction(string transactionId) {
			Log ("--->>> CommitTransaction start for transactionId:" + transactionId);
			
			Product confirmedProduct = null;
			
			// Scans every store product with a non-empty receipt, re-parses that receipt with
			// getPayloadDetails and confirms the first one whose transaction id equals the
			// argument, then stops; returns that product, or null when none matches.
			Product[] products = m_StoreController.products.all;
			Log ("--->>> CommitTransaction. products.len:" + products.Length);
			foreach (Product product in products) {
				Debug.LogFormat ("--->>> {0}.CommitTransaction, current product: product.storeSpecificId:{1}; product.transactionID:{2}; product.receipt:{3}", 
				               this, product.definition.storeSpecificId, product.transactionID, product.receipt);
				string productReceipt = product.receipt;
				if (! string.IsNullOrEmpty (productReceipt)) {
					string marketProductId = product.definition.storeSpecificId;
					
					Dictionary<string, string> payloadDetails = getPayloadDetails (marketProductId, productReceipt);
					string payloadTransactionId = payloadDetails [TRANSACTION_ID_KEY];
					if (payloadTransactionId == transactionId) {
						m_StoreController.ConfirmPendingPurchase (product);
						confirmedProduct = product;
						Log ("--->>> CommitTransaction. ConfirmPendingPurchase, marketProductId:" + marketProductId + "; receipt:" + productReceipt);
						break;
					}
				}
			}
			Log ("--->>> CommitTransaction end");
			return confirmedProduct;
		}

		public List<Product> CommitTransactions(List<string> transactions) {
			Debug.LogFormat("--->>> {0}.CommitTransactions, start", this);
			Debug.LogFormat ("--->>> {0}.CommitTransactions, {1} transactions:'{2}'", this, transactions.Count, string.Join (",", transactions.ToArray ()));
			// Calls CommitTransaction for each id in order and adds its result even when null, so
			// the list has one entry per input: for ids a and b where only a matches, the result
			// is the product for a followed by null, with Count 2.
			List<Product> confirmedProducts = new List<Product> ();
			foreach (string transaction in transactions) {
				Product confirmedProduct = CommitTransaction (transaction);
				confirmedProducts.Add (confirmedProduct);
			}
			Debug.LogFormat ("--->>> {0}.CommitTransactions, end, confirmedProducts.Count:{1}", this, confirmedProducts.Count);
			return confirmedProducts;
		}
		
		public void CommitAllTransactions() {
			Log ("--->>> CommitAllTransactions start");
			
			// Confirms every product that currently holds a receipt, without comparing transaction
			// ids.
			Product[] products = m_StoreController.products.all;
			Log ("--->>> CommitAllTransactions. products.len:" + products.Length);
			foreach (Product product in products) {
				Debug.LogFormat("--->>> {0}.CommitAllTransactions, product.storeSpecificId:{1}; product.transactionID:{2}; product.receipt:{3}", 
				                this, product.definition.storeSpecificId, product.transactionID, product.receipt);
				string productReceipt = product.receipt;
				if (! string.IsNullOrEmpty (productReceipt)) {
					string marketProductId = product.definition.storeSpecificId;
					m_StoreController.ConfirmPendingPurchase (product);
					Log ("--->>> CommitAllTransactions. ConfirmPendingPurchase, marketProductId:" + marketProductId + "; receipt:" + productReceipt);
				}
			}
			Log ("--->>> CommitAllTransactions end");
		}

		public PriceInfo GetPriceInfo(string productId) {
			// Looks the product up by catalog id and formats its localized price with two decimals
			// under the current culture, e.g. 4.5 becomes 4.50, paired with the ISO currency code;
			// it needs an initialized store and a known id.
			ProductMetadata metadata = m_StoreController.products.WithID (productId).metadata;
			PriceInfo priceInfo = new PriceInfo (metadata.localizedPrice.ToString ("0.00"), metadata.isoCurrencyCode);
			return priceInfo;
		}
		
		public void Buy_Stardust_Pack_1() {
			// Parameterless wrappers, one per pack, each forwarding its product id constant to
			// BuyProductID.
			BuyProductID (STARDUST_PACK_1_PRODUCT_ID);
		}

		public void Buy_Stardust_Pack_2() {
			BuyProductID (STARDUST_PACK_2_PRODUCT_ID);
		}

		public void Buy_Stardust_Pack_3() {
			BuyProductID (STARDUST_PACK_3_PRODUCT_ID);
		}

		public void Buy_Gold_Pack_1() {
			BuyProductID (GOLDS_PACK_1_PRODUCT_ID);
		}

		public void Buy_Gold_Pack_2() {
			BuyProductID (GOLDS_PACK_2_PRODUCT_ID);
		}

		public void Buy_Gold_Pack_3() {
			BuyProductID (GOLDS_PACK_3_PRODUCT_ID);
		}

		public void Buy_Coin_Pack_1() {
			BuyProductID (COINS_PACK_1_PRODUCT_ID);
		}

		public void Buy_Coin_Pack_2() {
			BuyProductID (COINS_PACK_2_PRODUCT_ID);
		}

		public void Buy_Coin_Pack_3() {
			BuyProductID (COINS_PACK_3_PRODUCT_ID);
		}

	}
}
