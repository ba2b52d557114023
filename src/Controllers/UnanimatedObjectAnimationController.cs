/*
 * Animation controller for objects that have no animation: taps do nothing and isPlaying always
 * reports false.
 */
using Models;
using UnityEngine;

namespace Controllers
{
    public class UnanimatedObjectAnimationController : ObjectAnimationControllerBase
    {
        public override void tapped(float? tapAnimationMagnitude = null, float? tapAnimationSpeed = null)
        {
        }
        
        public override bool isPlaying {
            get { return false; }
        }
    }
}
