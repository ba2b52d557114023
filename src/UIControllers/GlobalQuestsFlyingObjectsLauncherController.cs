/*
 * Launches random child objects on a timer. While the object is enabled, a coroutine waits a
 * random time between MinLaunchTime and MaxLaunchTime, fires the Fly trigger on one randomly
 * chosen child Animator, then starts itself again. Disabling stops that chain and resets each
 * animator's RectTransform anchors and pivot to the configured values.
 */
namespace UIControllers
{
    using System.Collections;
    using System.Collections.Generic;

    using UnityEngine;

    public class GlobalQuestsFlyingObjectsLauncherController: MonoBehaviour
    {
        public float MinLaunchTime;
        public float MaxLaunchTime;

        public Vector2 AnchorMin;
        public Vector2 AnchorMax;
        public Vector2 Pivot;

        public static int FlyParam = Animator.StringToHash("Fly");

        private Animator[] objectsAnimators;
        

        private void Awake()
        {
            // Collected once. GetComponentsInChildren also includes an Animator on this object
            // itself.
            objectsAnimators = GetComponentsInChildren<Animator>();
        }


        private void OnEnable()
        {
            StartCoroutine(launchObjectCoroutine());
        }


        private void OnDisable()
        {
            // Ends the self-restarting launch chain; OnEnable starts a fresh one.
            StopAllCoroutines();

            restoreObjectsToStartingPositions();
        }


        private void restoreObjectsToStartingPositions()
        {
            foreach(var objAnim in objectsAnimators)
            {
                var transform = objAnim.transform as RectTransform;
                transform.anchorMin = AnchorMin;
                transform.anchorMax = AnchorMax;
                transform.pivot = Pivot;
            }
        }


        private IEnumerator launchObjectCoroutine()
        {
            yield return new WaitForSeconds(Random.Range(MinLaunchTime, MaxLaunchTime));
            // The integer Random.Range excludes its upper bound, so the index stays within
            // 0..Length-1.
            var objectAnimator = objectsAnimators[Random.Range(0, objectsAnimators.Length)];
            objectAnimator.SetTrigger(FlyParam);

            // A new coroutine is started instead of looping, so each launch gets a fresh random
            // delay.
            StartCoroutine(launchObjectCoroutine());
        }
    }
}
