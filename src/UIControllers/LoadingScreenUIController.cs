/*
 * Drives a loading overlay. Callers switch it between loading, loaded and error by firing Animator
 * triggers, and set Percentage, which updates the percent label, the progress bar and a phrase
 * chosen from ProgressPhraseList. A static list of enabled instances keeps the device screen awake
 * while any overlay is active. Awake registers the instance with IoCContainer and replaces Events
 * with a new group, so listeners added before Awake are lost.
 */
using Events;
using IoC;
using System.Collections.Generic;
using UIComponents;
using UnityEngine;
using UnityEngine.UI;
using Event = Events.Event;

namespace UIControllers
{

    public class LoadingScreenUIController : MonoBehaviour
    {
        /// <summary>
        /// These hashes serve both as trigger names and as state short-name hashes: tapped and
        /// isLoadedState compare the current state against LoadedParam, so the Animator state must
        /// also be named "Loaded".
        /// </summary>
        public static int LoadedParam = Animator.StringToHash("Loaded");
        public static int LoadingParam = Animator.StringToHash("Loading");
        public static int ErrorParam = Animator.StringToHash("Error");

        private Animator animator;

        /// <summary>
        /// Shared by every instance, so the sleep timeout is restored only after the last enabled
        /// overlay disables.
        /// </summary>
        private static List<LoadingScreenUIController> activeInstances = new List<LoadingScreenUIController>();

        public AbstractProgressbar Progressbar;
        public Text Persentage;
        public Text ErrorLabel;
        public EventGroup<LoadingScreenEventType, Event> Events;
        public bool hideOnTap;

        public List<ProgressPhrase> ProgressPhraseList;
        public LocalizableText ProgressPhraseText;
        private float _percentage;
        private ProgressPhrase lastProgressPhrase;

        private void Awake()
        {
            IoCContainer.RegisterInstance(this);

            var rectTransform = transform as RectTransform;
            rectTransform.offsetMax = Vector2.one;
            rectTransform.offsetMin = Vector2.zero;

            animator = GetComponent<Animator>();
            Events = new EventGroup<LoadingScreenEventType, Event>();
        }

        private void OnEnable()
        {
            activeInstances.Add(this);
            Screen.sleepTimeout = UnityEngine.SleepTimeout.NeverSleep;
        }

        private void OnDisable()
        {
            activeInstances.Remove(this);

            // Another overlay may still be enabled, so the system setting is restored only when
            // none remain.
            if (activeInstances.Count == 0)
            {
                Screen.sleepTimeout = UnityEngine.SleepTimeout.SystemSetting;
            }
        }

        public void loaded(bool hideOnTap)
        {
            display();
            // The setter also picks a phrase, but the phrase text is hidden just below.
            Percentage = 1;
            animator.SetTrigger(LoadedParam);
            this.hideOnTap = hideOnTap;
            ProgressPhraseText.gameObject.SetActive(false);
            // Clearing this lets the next loading run pick phrases again, because
            // refreshProgressPhrase stops when it reaches lastProgressPhrase.
            lastProgressPhrase = null;
        }

        public void error(string message)
        {
            ErrorLabel.text = message;
            animator.SetTrigger(ErrorParam);
            hideOnTap = false;
            ProgressPhraseText.gameObject.SetActive(false);
            lastProgressPhrase = null;
        }

        /// <summary>
        /// Unlike the overload below, this leaves Percentage and the phrase unchanged.
        /// </summary>
        public void loading()
        {
            display();
            animator.SetTrigger(LoadingParam);
            hideOnTap = false;
            ProgressPhraseText.gameObject.SetActive(true);
        }

        public void loading(float percentage)
        {
            display();
            Percentage = percentage;
            animator.SetTrigger(LoadingParam);
            hideOnTap = false;
            ProgressPhraseText.gameObject.SetActive(true);
        }

        public void tapped()
        {
            var state = animator.GetCurrentAnimatorStateInfo(0);
            var stateHash = state.shortNameHash;
            // A tap during loading or error does not hide the overlay, but the Tapped event still
            // fires.
            if (hideOnTap && stateHash == LoadedParam)
            {
                hide();
            }

            Events[LoadingScreenEventType.Tapped].fire();
        }

        public bool isLoadedState()
        {
            var hash = animator.GetCurrentAnimatorStateInfo(0).shortNameHash;
            return hash == LoadedParam;
        }

        public void display()
        {
            gameObject.SetActive(true);
        }

        public void hide()
        {
            gameObject.SetActive(false);
        }

        public float Percentage
        {
            get
            {
                return _percentage;
            }
            set
            {
                _percentage = value;
                // Truncates and does not clamp, e.g. 0.999 shows "99%".
                Persentage.text = ((int)(value * 100)) + "%";
                Progressbar.PercentageLeft = value;
                refreshProgressPhrase();
            }
        }

        private void refreshProgressPhrase()
        {
            // Scans from the end and takes the last entry whose minProgress is at most Percentage,
            // so the list should be ordered by ascending minProgress. With phrases at 0 and 0.5, a
            // value of 0.6 selects the 0.5 phrase; a later 0.3 reaches that same entry, breaks,
            // and keeps it. If no entry qualifies, the text is left unchanged.
            for (int i = ProgressPhraseList.Count - 1; i >= 0; i--)
            {
                ProgressPhrase phrase = ProgressPhraseList[i];
                if (phrase == lastProgressPhrase)
                {
                    break;
                }
                if (phrase.minProgress <= Percentage)
                {
                    ProgressPhraseText.text = phrase.phrase;
                    lastProgressPhrase = phrase;
                    break;
                }
            }
        }

        public bool Displayed
        {
            // Uses activeSelf, so this is true even while a parent object is inactive.
            get { return gameObject.activeSelf; }
        }

        [System.Serializable]
        public class ProgressPhrase
        {
            public float minProgress;
            public string phrase;
        }
    }
}
