/*
 * Shows a message by writing strings into an assigned Unity UI Text component.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UIControllers
{
    public class FlyingMessageUIController : Controllers.DependentBehaviour 
    {
        public Text Label;

        /// <summary>
        /// Write-only; there is no getter to read the text back.
        /// </summary>
        public string Text
        {
            set
            {
                Label.text = value;
            }
        }
    }
}
