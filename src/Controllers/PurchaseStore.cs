/*
 * Small value types for purchases: a product ID paired with its per-store IDs, and a price whose
 * amount and currency are both kept as strings.
 */
using UnityEngine.Purchasing;

namespace Controllers
{
	public struct PurchaserProduct
	{
		/// <summary>
		/// Calling this() first zeroes the struct so the auto-properties can be assigned.
		/// </summary>
		public PurchaserProduct(string productId, IDs storeIDs) : this() 
		{
			this.ProductId = productId;
			this.StoreIDs = storeIDs;
		}

		public string ProductId { get; private set; }
		public IDs StoreIDs { get; private set; }
	}

	public struct PriceInfo
	{
		public string priceAmount;

		public string priceCurrency;

		public PriceInfo(string priceAmount, string priceCurrency)
		{
			this.priceAmount = priceAmount;
			this.priceCurrency = priceCurrency;
		}
	}
}
