using System.Collections.Generic;
using UnityEngine;

namespace UIControllers
{
	/// <summary>
	/// Reuses the shop's item rows between displays: each display loop hands out rows in order
	/// and hides the ones left over.
	/// </summary>
	public class ShopItemsPool
	{
		private ShopUIController shop;
		private List<ShopItemUIController> items = new List<ShopItemUIController>();
		private int used;

		public ShopItemsPool(ShopUIController shop)
		{
			this.shop = shop;
		}

		public void initializeDisplayLoop()
		{
			used = 0;
		}

		public ShopItemUIController get()
		{
			if (used == items.Count)
			{
				ShopItemUIController item = Object.Instantiate(shop.ItemPrototype);
				item.transform.SetParent(shop.ItemsRectTransform, false);
				items.Add(item);
			}
			ShopItemUIController result = items[used++];
			result.gameObject.SetActive(true);
			result.transform.SetSiblingIndex(used - 1);
			return result;
		}

		public void finalizeDisplayLoop()
		{
			for (int i = used; i < items.Count; i++)
			{
				items[i].gameObject.SetActive(false);
			}
		}
	}
}
