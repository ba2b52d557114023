/*
 * One row of the shop list, filled from either a general purchasable model or a special item
 * model. Both setModel paths store the model, set the title and icon from its kind and set the
 * shown price. State switches which parts of the row are visible. getModel casts the stored model
 * back and gives null when it is of another type. The colour setters tint the row, its delimiter
 * if there is one, and the icon background.
 */
using Controllers;
using Lazy;
using Models;
using Shop;
using UIComponents;
using UnityEngine;
using UnityEngine.UI;

namespace UIControllers
{
	/// <summary>
	/// One item of the shop list: the purchasable model or special item it shows, its price for
	/// the number already owned, and its state (draggable, locked, complete, special).
	/// </summary>
	public class ShopItemUIController : MonoBehaviour, IShopItem, IPaintableRow
	{
		private LazyDependency<SpritesLoader> _spritesLoader = new LazyDependency<SpritesLoader>();
		protected SpritesLoader spritesLoader { get { return _spritesLoader.Force; } }

		private LazyDependency<WorldController> _worldController = new LazyDependency<WorldController>();
		protected WorldController worldController { get { return _worldController.Force; } }

		public LocalizableText Title;
		public Image Icon;
		public LocalizableText Description;
		public Text Amount;
		public ResourceRendererUIController Price;
		public Image IconBackground;
		public Image Delimiter;
		public GameObject LockIcon;
		public GameObject OkMark;

		public Color BaseColorForIconBackground;
		public Color GoldColorForIconBackground;

		private object model;
		private ShopItemState state;

		public bool active { set { gameObject.SetActive(value); } }

		public Image _IconBackground { get { return IconBackground; } }

		/// <summary>
		/// Locked shows the lock icon and description only. Complete shows the OK mark and amount.
		/// Draggable shows amount and price. Any other state shows only the price.
		/// </summary>
		public ShopItemState State
		{
			get { return state; }
			set
			{
				state = value;
				LockIcon.SetActive(value == ShopItemState.Locked);
				OkMark.SetActive(value == ShopItemState.Complete);
				Description.gameObject.SetActive(value == ShopItemState.Locked);
				Amount.gameObject.SetActive(value == ShopItemState.Draggable || value == ShopItemState.Complete);
				Price.gameObject.SetActive(value != ShopItemState.Locked && value != ShopItemState.Complete);
			}
		}

		public T getModel<T>() where T : class
		{
			return model as T;
		}

		public void setModel(PurchasableObjectGeneralModel generalModel, IPurchasableObjectController[] objectControllers)
		{
			model = generalModel;
			show(generalModel.Kind);
			var prices = generalModel.Price;
			int objectsNumber = worldController.getObjectsNumber(generalModel.Kind, objectControllers);
			// The price list is indexed by how many objects of this kind are already owned, capped
			// at its last entry: with three prices and 5 owned, Clamp(5, 0, 2) picks the third
			// price.
			Price.Resource = prices[Mathf.Clamp(objectsNumber, 0, prices.Count - 1)];
		}

		public void setModel(ISpecialPurchasableItemModel specialModel)
		{
			model = specialModel;
			show(specialModel.Kind);
			Price.Resource = specialModel.Price;
		}

		private void show(string kind)
		{
			Title.text = kind;
			// Rows are reused by the pool, so the tint is reset to white each time; the sprite
			// itself is loaded asynchronously by kind.
			Icon.color = Color.white;
			spritesLoader.LoadSpriteToImageAsync(kind, Icon, true);
		}

		public void refreshBackgroundColor(Color color)
		{
			IconBackground.color = color;
		}

		public Color Color { set { GetComponent<Image>().color = value; } }
		public Color DelimiterColor { set { if (Delimiter != null) Delimiter.color = value; } }
	}
}
