/*
 * A storage bubble icon that forwards a tap to its object controller's interactor.
 */
using UnityEngine;
using UIComponents;
using Controllers;
using Lazy;

namespace UIControllers {
    public class StorageIconUIController : BubbleIconUIController<Controllers.StorageController> {
        public void tapped() {
            ObjectController.Interactor.OnTapped();
        }
    }
}
