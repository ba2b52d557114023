/*
 * Caches animator parameter hashes so SetTrigger calls use integer IDs instead of hashing the
 * parameter names on every call.
 */
using UnityEngine;

namespace Controllers
{
    public class ObjectAnimationParams
    {
        public static int TapParam = Animator.StringToHash("Tap");

        public static int IdleParam = Animator.StringToHash("Idle");

        public static int CraftParam = Animator.StringToHash("Craft");

        public static int CraftFinishedParam = Animator.StringToHash("CraftFinished");
    }
}
