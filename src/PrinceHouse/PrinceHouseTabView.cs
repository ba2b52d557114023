/*
 * Holds the localizable title and the icon image for one tab, with no behavior of its own.
 */
using Controllers;
using UIComponents;
using UnityEngine;
using UnityEngine.UI;

namespace PrinceHouse
{
    public class PrinceHouseTabView : LoggableBehaviour
    {
        public LocalizableText title;

        public Image icon;
    }
}
