/*
 * Shows a reward as an icon and an amount. Assigning the write-only viewModel property starts an
 * asynchronous sprite load for the icon key, using the SpritesLoader resolved from the IoC
 * container, and sets the amount text at once.
 */
using Controllers;
using UnityEngine;
using UnityEngine.UI;

namespace PrinceHouse
{
    public struct PrinceHouseRewardViewModel
    {
        public string icon;

        public string amount;

        public PrinceHouseRewardViewModel(string icon, string amount)
        {
            this.icon = icon;
            this.amount = amount;
        }
    }

    public class PrinceHouseRewardView : MonoBehaviour
    {
        public Image icon;

        public Text amount;

        public PrinceHouseRewardViewModel viewModel
        {
            set
            {
                IoC.IoCContainer.Resolve<SpritesLoader>().LoadSpriteToImageAsync(value.icon, icon, true);
                amount.text = value.amount;
            }
        }
    }
}
