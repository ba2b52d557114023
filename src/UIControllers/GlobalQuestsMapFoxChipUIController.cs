/*
 * Fox marker on the global quest map showing the current quest number. Awake registers it in the
 * IoC container and subscribes to the global quest Start event; OnDestroy unsubscribes. On that
 * event, or any refresh call, it moves onto the chip whose Id equals the user's current GlobalId
 * and shows that number. Tapping hides the map and displays the quests UI. The speech balloon goes
 * above the fox, or is flipped below it when it would pass the top of the canvas. startShake fires
 * the Shake trigger and sets Shakes, which the shake state's exit behaviour sets back to false.
 */
namespace UIControllers
{
    using System;

    using Controllers;

    using Events;

    using IoC;

    using Models;


    using UnityDI;
    using UnityEngine;
    using UnityEngine.UI;
    using Utils;


    public class GlobalQuestsMapFoxChipUIController: DependentBehaviour
    {
        private static int ShakeParam = Animator.StringToHash("Shake");

        private Animator animator;

        public Text Label;
        public RectTransform LabelContainer;

        public RectTransform SpeechBalloon;        
        public Text SpeechBalloonText;
        public float Speed = 3f;

        /// <summary>
        /// Drives clickable: blocksRaycasts on this group decides whether the fox receives taps.
        /// </summary>
        public CanvasGroup canvasGroup;

        public RectTransform RectTransform { get; private set; }
        public bool Shakes { get; set; }
        [Dependency]
        public UserController UserController { private get; set; }
        [Dependency]
        public GlobalQuestsMapUIController GlobalQuestsMapUIController { private get; set; }
        [Dependency]
        public GlobalQuestsUIController GlobalQuestsUIController { private get; set; }


        protected override void Awake()
        {
            base.Awake();

            IoCContainer.RegisterInstance<GlobalQuestsMapFoxChipUIController>(this);

            RectTransform = transform as RectTransform;

            // Must stay paired with the removal in OnDestroy, or a destroyed fox would keep
            // receiving quest start events.
            GameEvents.GlobalQuest[QuestsEventType.Start] += questStartHandler;

            animator = GetComponent<Animator>();
        }


        protected override void Start()
        {
            base.Start();

            var maxRect = (transform as RectTransform).rect;
            var labelRect = LabelContainer.rect;
            // Same fit-to-rect scaling as the map chips. Example: fox 80x80, label container
            // 160x40 gives scale (0.5, 2).
            LabelContainer.localScale = new Vector2(maxRect.width / labelRect.width, maxRect.height / labelRect.height);
        }


        protected override void OnDestroy()
        {
            base.OnDestroy();
            GameEvents.GlobalQuest[QuestsEventType.Start] -= questStartHandler;
        }


        private void questStartHandler(GlobalQuestModel questModel)
        {
            refresh();
        }


        public void refresh()
        {
            buildUp.force();

			// Searches the parent's descendants, including inactive ones. Array.Find returns null
			// when no chip has the current GlobalId, so such a chip must exist.
			var chip = Array.Find(transform.parent.GetComponentsInChildren<GlobalQuestsMapChipUIController>(true), chipUIController => chipUIController.Id == UserController.Model.GlobalQuest.GlobalId);
			// Copies the chip's localPosition as-is.
			transform.localPosition = chip.transform.localPosition;

            LabelContainer.gameObject.SetActive(true);
            Label.text = UserController.Model.GlobalQuest.GlobalId.ToString();
        }


        public void tapped()
        {
            // Resolved from the container on each tap.
            IoCContainer.Resolve<TutorialHandUIController>().hide();

            GlobalQuestsMapUIController.hide();
            GlobalQuestsUIController.display();
        }
        
        /// <summary>
        /// Puts the balloon centre half a balloon height above the fox's top edge with positive y
        /// scales, then compares the balloon's top with the canvas top in world space. If it sticks
        /// out, it mirrors the balloon below the fox's bottom edge and negates both y scales.
        /// Example: fox centre 0, height 100, balloon height 60: above gives y = 80, below gives y
        /// = -80.
        /// </summary>
        private void alignSpeechBalloon()
        {
            Vector3 balloonPosition       = SpeechBalloon.localPosition;
            Vector3 balloonScale          = SpeechBalloon.localScale;
            Vector3 balloonContentScale   = SpeechBalloonText.transform.localScale;

            SpeechBalloon.localPosition     = new Vector3(balloonPosition.x, RectTransform.rect.center.y + RectTransform.rect.height / 2f + SpeechBalloon.rect.height / 2f, balloonPosition.z);
            // Math.Abs restores the upright scale even if a previous call flipped it, so repeated
            // calls start from the same state.
            SpeechBalloon.localScale        = new Vector3(balloonScale.x, Math.Abs(balloonScale.y), balloonScale.z);
            SpeechBalloonText.transform.localScale   = new Vector3(balloonContentScale.x, Math.Abs(balloonContentScale.y), balloonContentScale.z);

            var balloonUpperBound   = SpeechBalloon.TransformPoint(new Vector3(0, SpeechBalloon.rect.yMax, 0)).y;
            var canvasUpperBound    = CanvasHelper.Canvas.transform.TransformPoint(new Vector3(0, (CanvasHelper.Canvas.transform as RectTransform).rect.yMax, 0)).y;

            if(balloonUpperBound > canvasUpperBound)
            {
                SpeechBalloon.localPosition     = new Vector3(balloonPosition.x, RectTransform.rect.center.y - RectTransform.rect.height / 2f - SpeechBalloon.rect.height / 2f, balloonPosition.z);
                SpeechBalloon.localScale        = new Vector3(balloonScale.x, -Math.Abs(balloonScale.y), balloonScale.z);
                SpeechBalloonText.transform.localScale   = new Vector3(balloonContentScale.x, -Math.Abs(balloonContentScale.y), balloonContentScale.z);
            }
        }


        public void showSpeechBalloon()
        {
            // Positioned before activation so it never shows at the old spot.
            alignSpeechBalloon();

            SpeechBalloon.gameObject.SetActive(true);
        }


        public void hideSpeechBalloon()
        {
            SpeechBalloon.gameObject.SetActive(false);
        }


        public void startShake()
        {
            animator.SetTrigger(ShakeParam);

            Shakes = true;
        }


        public void setLocalPos(Vector3 pos)
        {
            transform.localPosition = pos;
        }


        /// <summary>
        /// Write-only: false stops the group blocking raycasts, so taps pass through the fox.
        /// </summary>
        public bool clickable
        {
            set
            {
                canvasGroup.blocksRaycasts = value;
            }
        }
    }
}
