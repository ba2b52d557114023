/*
 * Price data and the view that draws it: an icon name loaded asynchronously as a sprite, plus
 * amount text.
 */
using UIControllers;
using UnityEngine.UI;

namespace Shop
{
    public struct ShopPriceViewModel
    {
        public string icon;
        public string amount;

        public ShopPriceViewModel(string icon, string amount)
        {
            this.icon = icon;
            this.amount = amount;
        }
    }

    public class ShopPriceView : Controllers.LoggableBehaviour
    {
        private static class Dependencies
        {
            private static Lazy.LazyDependency<Controllers.SpritesLoader> _spritesLoader = new Lazy.LazyDependency<Controllers.SpritesLoader>();

            public static Controllers.SpritesLoader spritesLoader { get { return _spritesLoader.Force; } }
        }

        public Image icon;
        public Text amount;

        /// <summary>
        /// Write-only: each assignment starts a sprite load and sets the amount text; nothing is
        /// stored.
        /// </summary>
        public ShopPriceViewModel viewModel
        {
            set
            {
                Dependencies.spritesLoader.LoadSpriteToImageAsync(value.icon, icon);
                amount.text = value.amount;
            }
        }
    }
}
