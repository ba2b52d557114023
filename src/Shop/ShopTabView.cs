/*
 * Tab button. Setting viewModel loads its icon, sets its title and shows or hides its notification
 * dot.
 */
using Controllers;
using UIControllers;
using UnityEngine;
using UnityEngine.UI;
using IoC;
using Lazy;

namespace Shop
{
    public class ShopTabView : LoggableBehaviour
    {
        public TabClick OnTabClick;

        public Image icon;
        public Text title;
        public Image notificationIcon;

        private ShopTabViewModel _viewModel;

        public bool active { set { gameObject.SetActive(value); } }

        public ShopTabViewModel viewModel
        {
            get { return _viewModel; }
            
            set 
            { 
                _viewModel = value;

                // The loader is resolved from the IoC container on every assignment rather than
                // held lazily.
                var spritesLoader = IoCContainer.Resolve<SpritesLoader>();
                spritesLoader.LoadSpriteToImageAsync(value.icon, icon);
                title.text = value.title;
                notificationIcon.gameObject.SetActive(value.displayNotification);
            }
        }

        /// <summary>
        /// Passes this view to OnTabClick only when a handler is attached.
        /// </summary>
        public void onClick()
        {
            if (OnTabClick != null)
                OnTabClick(this);
        }
    }
}
