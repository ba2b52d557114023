/*
 * Scene component whose only behaviour is its base Awake.
 */
using UnityEngine;
using Utils;
using Controllers;
using UIControllers;
using Lazy;
using IoC;

namespace PrinceCamera {
    public class CameraToSpaceViewTransition : DependentBehaviour {

        protected override void Awake()
        {
            base.Awake();
      
        }
    }
}
