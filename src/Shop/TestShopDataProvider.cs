/*
 * Builds a fixed sample shop in memory: three tabs, each holding the same three items, with the
 * first tab set as opened.
 */
using System.Collections.Generic;
using UIControllers;
using UnityEngine;

namespace Shop
{
	public class TestShopDataProvider : IShopDataProvider
	{

		public ShopViewModel getShopViewModel()
		{
			return getTest1();
		}

		private ShopViewModel getTest1()
		{
			List<ShopTabViewModel> tabViewModels = new List<ShopTabViewModel>();

			string[] tabNames = new string[]
			{
                "shop.tab.icons.buildings",
                "shop.tab.icons.animals",
                "shop.tab.icons.special"
			};

			string[] iconNames = new string[]
			{
				"fr_carrots",
				"fr_potato",
				"fr_carrots",
			};

			for (int i = 0; i < tabNames.Length; i++)
			{
				List<ShopItemViewModel> itemViewModels = new List<ShopItemViewModel>();

				for (int k = 0; k < iconNames.Length; k++)
				{
					// The kind, title, description and amount texts carry the tab index i and item
					// index k. Even k gets a simple icon background and odd k a gold one. The gold
					// price text is i*10+k, so tab 2, item 1 costs "21".
					ShopItemViewModel shopItemViewModel = new ShopItemViewModel
					(
                        0,
                        0,
						ShopItemState.Draggable,
						null,
						null,
						"kind " + i + " " + k,
						"title " + i + " " + k,
						iconNames[k],
						k % 2 == 0 ? IconBackgroundType.Simple : IconBackgroundType.Gold,
						"desc " + i + " " + k,
						null,
						"amount " + i + " " + k,
						new ShopPriceViewModel(Models.Gold.KIND, "" + (i * 10 + k)),
						null,
						null,
						null,
						null,
						false,
						false,
						false
					);
					itemViewModels.Add(shopItemViewModel);
				}

				string tabName = tabNames[i];
				string kind = "tab" + i;
				// Every tab is typed Buildings whatever its name, and its kind runs from "tab0" to
				// "tab2".
				ShopTabViewModel tabViewModel = new ShopTabViewModel(ShopTabType.Buildings, tabName, kind, false, itemViewModels);
				tabViewModels.Add(tabViewModel);
			}

			ShopViewModel viewModel = new ShopViewModel(tabViewModels, tabViewModels[0]);
			return viewModel;
		}
	}
}
