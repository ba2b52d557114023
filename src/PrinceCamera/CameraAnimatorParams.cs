/*
 * Precomputes Animator hashes for the camera's parameter and state names, so calls such as
 * SetTrigger can pass ints instead of strings.
 */
using UnityEngine;

namespace PrinceCamera
{
    public class CameraAnimatorParams
    {
        /// <summary>
        /// Each string must match the name in the camera's Animator controller exactly, spaces and
        /// case included, or the hash matches nothing there.
        /// </summary>
        public static int RunParam = Animator.StringToHash ("Run");
        public static int SpeedParam = Animator.StringToHash ("Speed");

        public static int ToPlanetViewParam = Animator.StringToHash ("To Planet View");
        public static int ToSpaceViewParam = Animator.StringToHash ("To Space View");
        public static int TryOvercomeParam = Animator.StringToHash("Try Overcome");
        public static int OvercomeSuccessParam = Animator.StringToHash("Overcome Success");

        public static int AnimatedRevertParam = Animator.StringToHash ("Animated Revert");
        public static int ImmediateRevertParam = Animator.StringToHash ("Immediate Revert");
        public static int ForceToSpaceViewParam = Animator.StringToHash ("Force To Space View");
        public static int ForceToPlanetViewParam = Animator.StringToHash("Force To Planet View");

        /// <summary>
        /// State names are hashed with the same StringToHash scheme as parameters.
        /// </summary>
        public static int SpaceViewState = Animator.StringToHash ("Space View");
        public static int PlanetViewState = Animator.StringToHash ("Planet View");

        public static int PlanetViewSpeed = Animator.StringToHash ("Planet View Speed");
    }
}
