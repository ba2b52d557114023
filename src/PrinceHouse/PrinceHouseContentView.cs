/*
 * Base for prince house content panels: subclasses bind a view model; showing or hiding toggles
 * the GameObject.
 */
using UnityEngine;
using Controllers;

namespace PrinceHouse
{
    public abstract class PrinceHouseContentView : LoggableBehaviour
    {

        public abstract void setViewModel(PrinceHouseContentViewModel viewModel);

        public virtual void display()
        {
            gameObject.SetActive(true);
        }

        public virtual void hide()
        {
            // Deactivating also hides child objects and stops this object's Update calls.
            gameObject.SetActive(false);
        }

    }

}
