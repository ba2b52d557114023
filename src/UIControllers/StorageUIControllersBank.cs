/*
 * Holds the FullIcon controller reference and registers itself in the IoC container on Awake so
 * other code can reach it.
 */
using UnityEngine;
using Models;
using Controllers;

namespace UIControllers {
    public class StorageUIControllersBank : LoggableBehaviour {

        public AbstractObjectUIController FullIcon;

        protected override void Awake() {
            base.Awake();
            IoC.IoCContainer.RegisterInstance(this);
        }
    }
}
