/*
 * Fills the currency dialog's pack items from the server price list for the chosen mode and routes
 * a pack click to the matching purchaser method. SetPurchasableItemsServerInfo must run before
 * display for any pack to show. Free gold mode is set and cleared from outside; it replaces the
 * first gold pack's labels and its click with a callback. The mode remembered by display is read
 * later by buy.
 */
using System;
using System.Collections.Generic;
using Controllers;
using IoC;
using Lazy;
using proto.model;
using UnityEngine;

namespace UIControllers
{
	/// <summary>
	/// Dialog selling packs of stardust, gold or coins through the purchaser. The server gives
	/// the packs' amounts and prices; in free gold mode the first gold pack is given for a quest.
	/// </summary>
	public class BuyCurrencyUIController : DialogUIController
	{
		private LazyDependency<PurchaserController> _purchaserController = new LazyDependency<PurchaserController>();
		protected PurchaserController purchaserController { get { return _purchaserController.Force; } }

		public BuyCurrencyItemUIController[] items;

		private BuyCurrencyUIControllerMode mode;
		private List<PMoneyPriceInfo> stardustPriceInfo;
		private List<PMoneyPriceInfo> goldPriceInfo;
		private List<PMoneyPriceInfo> coinPriceInfo;
		private int? freeGold;
		private Action onFreeGoldBuyClick;

		protected override void Awake()
		{
			base.Awake();
			IoCContainer.RegisterInstance(this);
		}

		public void SetPurchasableItemsServerInfo(List<PMoneyPriceInfo> stardustPriceInfo, List<PMoneyPriceInfo> goldPriceInfo, List<PMoneyPriceInfo> coinPriceInfo)
		{
			this.stardustPriceInfo = stardustPriceInfo;
			this.goldPriceInfo = goldPriceInfo;
			this.coinPriceInfo = coinPriceInfo;
		}

		public void display(BuyCurrencyUIControllerMode mode)
		{
			this.mode = mode;
			base.display();
			// Any mode other than Stardust or Gold uses the coin list.
			List<PMoneyPriceInfo> priceInfo = mode == BuyCurrencyUIControllerMode.Stardust ? stardustPriceInfo : mode == BuyCurrencyUIControllerMode.Gold ? goldPriceInfo : coinPriceInfo;
			for (int i = 0; i < items.Length; i++)
			{
				// Items beyond the list's length are hidden, and so are all items when the list is
				// missing. For example, with three items and two prices, the third item is hidden.
				bool present = priceInfo != null && i < priceInfo.Count;
				items[i].gameObject.SetActive(present);
				if (present)
				{
					items[i].Amount.text = priceInfo[i].money.ToString();
					items[i].Price.text = priceInfo[i].votes.ToString();
				}
			}
			if (isFreeGoldOffered)
			{
				// This runs after the loop, so the free amount overwrites the server amount and
				// the empty price text marks the pack as free.
				items[0].Amount.text = freeGold.Value.ToString();
				items[0].Price.text = string.Empty;
			}
		}

		private bool isFreeGoldOffered
		{
			get { return freeGold.HasValue && mode == BuyCurrencyUIControllerMode.Gold; }
		}

		public void setFreeGoldMode(int goldValue, Action onFreeGoldBuyClick)
		{
			freeGold = goldValue;
			this.onFreeGoldBuyClick = onFreeGoldBuyClick;
		}

		public void unsetFreeGoldMode()
		{
			freeGold = null;
			onFreeGoldBuyClick = null;
		}

		public Component freeGoldTutorialPointerPosition
		{
			// Points at the first pack's button, which is the pack replaced in free gold mode.
			get { return items[0].Button; }
		}

		/// <summary>
		/// Called by the pack buttons with the pack's index.
		/// </summary>
		public void buy(int pack)
		{
			if (isFreeGoldOffered && pack == 0)
			{
				onFreeGoldBuyClick();
				return;
			}
			Action[] packs;
			switch (mode)
			{
				case BuyCurrencyUIControllerMode.Stardust:
					packs = new Action[] { purchaserController.Buy_Stardust_Pack_1, purchaserController.Buy_Stardust_Pack_2, purchaserController.Buy_Stardust_Pack_3 };
					break;
				case BuyCurrencyUIControllerMode.Gold:
					packs = new Action[] { purchaserController.Buy_Gold_Pack_1, purchaserController.Buy_Gold_Pack_2, purchaserController.Buy_Gold_Pack_3 };
					break;
				default:
					packs = new Action[] { purchaserController.Buy_Coin_Pack_1, purchaserController.Buy_Coin_Pack_2, purchaserController.Buy_Coin_Pack_3 };
					break;
			}
			// The pack index selects one of three purchaser methods, so only indexes 0 to 2 reach
			// a method. When free gold is offered, index 0 returns earlier and never gets here.
			packs[pack]();
		}
	}
}
