/*
 * Shows or hides a shop notification icon in response to the Appeared and Disappeared shop events.
 * The icon starts hidden from Awake.
 */
using UnityEngine;
using Events;

namespace Shop.Notifications
{
    public class ShopNewItemsNotificationView : MonoBehaviour
    {
        public RectTransform notificationIcon;

        void Awake()
        {
            this.hide();
        }

        void OnEnable()
        {
            // Handlers are attached only while enabled, so an event fired while the object is
            // disabled is missed and the icon keeps its previous state.
            GameEvents.ShopNewItems[NotificationEventType.Appeared] += this.onShopNewItems_Appeared;
            GameEvents.ShopNewItems[NotificationEventType.Disappeared] += this.onShopNewItems_Disappeared;
        }

        void OnDisable()
        {
            GameEvents.ShopNewItems[NotificationEventType.Appeared] -= this.onShopNewItems_Appeared;
            GameEvents.ShopNewItems[NotificationEventType.Disappeared] -= this.onShopNewItems_Disappeared;
        }

        void onShopNewItems_Appeared()
        {
            this.display();
        }

        void onShopNewItems_Disappeared()
        {
            this.hide();
        }

        void display()
        {
            this.notificationIcon.gameObject.SetActive(true);
        }

        void hide()
        {
            this.notificationIcon.gameObject.SetActive(false);
        }
    }
}
