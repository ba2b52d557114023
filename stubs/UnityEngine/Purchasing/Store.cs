// Stand-in for the platform store behind UnityEngine.Purchasing: it lists the products and declines every payment unless StandardPurchasingModule.payForTests is set.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
	internal class Store : IStoreController, IExtensionProvider, IAppleExtensions
	{
		readonly IStoreListener listener;
		readonly string storeName;

		public ProductCollection products { get; private set; }

		internal Store(IStoreListener listener, ConfigurationBuilder builder)
		{
			this.listener = listener;
			storeName = builder.module == null ? null : builder.module.storeName;
			List<Product> list = new List<Product>();
			foreach (ProductDefinition definition in builder.products)
				list.Add(new Product(definition, new ProductMetadata { localizedPrice = 0m, isoCurrencyCode = "" }) { availableToPurchase = true });
			products = new ProductCollection(list);
		}

		public void InitiatePurchase(Product product)
		{
			Debug.Log("Store: purchase of " + product.definition.storeSpecificId + (StandardPurchasingModule.payForTests ? " paid" : " declined"));
			if (!StandardPurchasingModule.payForTests)
			{
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				return;
			}
			product.transactionID = Guid.NewGuid().ToString("N");
			product.receipt = Receipt(product);
			// ProcessPurchase runs here before InitiatePurchase returns; in Unity the result
			// arrives later.
			if (listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Complete)
				ConfirmPendingPurchase(product);
		}

		public void ConfirmPendingPurchase(Product product)
		{
			product.receipt = null;
		}

		public T GetExtension<T>() where T : IStoreExtension
		{
			return this is T ? (T)(object)this : default(T);
		}

		public void RestoreTransactions(Action<bool> callback)
		{
			// This reports success at once and restores no purchases.
			callback(true);
		}

		string Receipt(Product product)
		{
			string payload;
			if (storeName == GooglePlay.Name)
			{
				string json = JsonSerializer.Serialize(new Dictionary<string, object> {
					{ "orderId", product.transactionID },
					{ "packageName", Application.bundleIdentifier },
					{ "productId", product.definition.storeSpecificId },
					{ "purchaseTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() },
					{ "purchaseState", 0 },
					{ "purchaseToken", product.transactionID }
				});
				// The signature stays empty, unlike a real Google Play receipt, which is signed.
				payload = JsonSerializer.Serialize(new Dictionary<string, string> { { "json", json }, { "signature", "" } });
			}
			else
				payload = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
			return JsonSerializer.Serialize(new Dictionary<string, string> {
				{ "Store", storeName ?? "fake" },
				{ "TransactionID", product.transactionID },
				{ "Payload", payload }
			});
		}
	}
}
