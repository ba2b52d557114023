/*
 * Shows one shop row and the contract that other code uses to read it. Assigning viewModel
 * refreshes the whole row. Each optional part is shown only when its field is non-empty, or
 * non-null for the price, and then filled in. Sprites load asynchronously by name through the
 * sprites loader. The row also reports its state and underlying game model through IShopItem and
 * takes row colours through IPaintableRow.
 */
using Controllers;
using Lazy;
using Models;
using UIComponents;
using UIControllers;
using UnityEngine;
using UnityEngine.UI;

namespace Shop
{
    public interface IShopItem
    {
        /// <summary>
        /// Write-only; turns the row's GameObject on or off.
        /// </summary>
        bool active { set; }

        Image _IconBackground { get; }

        /// <summary>
        /// Состояние в данный момент
        /// </summary>
        ShopItemState State { get; }

        T getModel<T>() where T : class;
    }

    public class ShopItemView : LoggableBehaviour, IShopItem, IPaintableRow
    {
        private static class Dependencies
        {
            private static LazyDependency<SpritesLoader> _spritesLoader = new LazyDependency<SpritesLoader>();

            public static SpritesLoader spritesLoader { get { return _spritesLoader.Force; } }
        }

        public Text title;
        public Image icon;
        public LocalizableText description;
        public LocalizableText lockMessage;
        public Text amount;
        public ShopPriceView priceView;
        public Text packSize;

        public GameObject growInfoContainer;
        public LocalizableText growTime;
        public GameObject harvestInfoContainer;
        public LocalizableText harvestCount;
        public Image harvestIcon;

        public Image delimiter;

        public Image lockIcon;
        public Image okMark;
        public Image notificationIcon;

        private ShopItemViewModel _viewModel;

        public bool active { set { gameObject.SetActive(value); } }

        public Image iconBackground;
        public Color simpleColorForIconBackground;
        public Color goldColorForIconBackground;

        public Image _IconBackground { get { return iconBackground; } }

        /// <summary>
        /// Ipmlemnts IShopItem
        /// </summary>
        public ShopItemState State { get { return viewModel.state; } }

        /// <summary>
        /// Возвращает объект данных игры
        /// </summary>
        public T getModel<T>() where T : class
        {
            if (viewModel.purchasableObjectModel is T) return viewModel.purchasableObjectModel as T;
            if (viewModel.specialModel is T) return viewModel.specialModel as T;

            return null;
        }

        /// <summary>
        /// State and getModel read this, so it must be set before they are used.
        /// </summary>
        public ShopItemViewModel viewModel
        {
            get { return _viewModel; }
            
            set 
            { 
                _viewModel = value;

                // Visibility is set for every part on every assignment, so a reused row hides
                // parts the new item lacks even though their old text stays in place.
                description.gameObject.SetActive(!string.IsNullOrEmpty(value.description));
                lockMessage.gameObject.SetActive(!string.IsNullOrEmpty(value.lockMessage));
                amount.gameObject.SetActive(!string.IsNullOrEmpty(value.amount));
                priceView.gameObject.SetActive(value.priceViewModel != null);
                packSize.gameObject.SetActive(!string.IsNullOrEmpty(value.packSize));

                lockIcon.gameObject.SetActive(value.displayLockIcon);
                okMark.gameObject.SetActive(value.displayOkMark);
                notificationIcon.gameObject.SetActive(value.displayNotification);

                growInfoContainer.gameObject.SetActive(!string.IsNullOrEmpty(value.growTime));
                // The harvest block needs both a count and an icon, but the harvest sprite below
                // loads whenever an icon name is present.
                harvestInfoContainer.gameObject.SetActive(!string.IsNullOrEmpty(value.harvestCount) && !string.IsNullOrEmpty(value.harvestIcon));
                
                title.text = value.title;
                // Tint is reset to white before the asynchronous sprite load.
                icon.color = Color.white;

                Dependencies.spritesLoader.LoadSpriteToImageAsync(value.icon, icon);

                // Any other background type leaves the previous colour in place.
                switch (value.iconBackgroundType)
                {
                    case IconBackgroundType.Simple:
                        iconBackground.color = simpleColorForIconBackground;
                        break;
                    case IconBackgroundType.Gold:
                        iconBackground.color = goldColorForIconBackground;
                        break;
                }

                if (!string.IsNullOrEmpty(value.description))
                    description.RawText = value.description;

                if (!string.IsNullOrEmpty(value.lockMessage))
                    lockMessage.RawText = value.lockMessage;

                if (!string.IsNullOrEmpty(value.amount))
                    amount.text = value.amount;

                if (value.priceViewModel != null)
                {
                    priceView.icon.color = Color.white;
                    priceView.viewModel = (ShopPriceViewModel)value.priceViewModel;
                }

                if (!string.IsNullOrEmpty(value.packSize))
                    packSize.text = value.packSize;

                if (!string.IsNullOrEmpty(value.growTime))
                    growTime.RawText = value.growTime;

                if (!string.IsNullOrEmpty(value.harvestCount))
                    harvestCount.RawText = value.harvestCount;

                if (!string.IsNullOrEmpty(value.harvestIcon))
                {
                    harvestIcon.color = Color.white;
                    Dependencies.spritesLoader.LoadSpriteToImageAsync(value.harvestIcon, harvestIcon);
                }
            }
        }

        /// <summary>
        /// Colours the Image on this same GameObject, which must have one.
        /// </summary>
        public Color Color { set { GetComponent<Image>().color = value; } }
        public Color DelimiterColor { set { delimiter.color = value; } }
    }
}
