/*
 * Abstract MonoBehaviour base that lets animation controllers be Unity components while
 * implementing IObjectAnimationController.
 */
using UnityEngine;

namespace Controllers
{
    public abstract class ObjectAnimationControllerBase : MonoBehaviour, IObjectAnimationController
    {
        public abstract void tapped(float? tapAnimationMagnitude = null, float? tapAnimationSpeed = null);
        public abstract bool isPlaying { get; }
    }
}
