/*
 * Walks the player through getting free gold in two steps. First, a tutorial hand slides from the
 * canvas centre to the buy-gold button, with the UI locked to that button and gestures disabled.
 * Clicking the button opens the currency dialog in free-gold mode, offering the quest's needed
 * count, and the hand points at the first item. Clicking the free-gold offer hides the dialog and
 * forces the quest to complete. Each handler removes its own subscription, so it fires once, and a
 * reload event drops every subscription the hint still holds.
 */
using System.Collections;
using Events;
using Models;
using Shop;
using UIControllers;
using UnityDI;
using UnityEngine;
using Time = UnityEngine.Time;
using UnityEngine.UI;
using Utils;

namespace Controllers
{
    public class QuestHintBuyFreeGold : QuestHintBase
    {
        /// <summary>
        /// Handle of the hand-move coroutine, which is started on the hand controller so
        /// stopMoveHand can stop it on that same controller; it is null when no move is tracked.
        /// </summary>
        private Coroutine moveHandCor;

        [Dependency]
        public BuyCurrencyUIController BuyCurrencyUIController { private get; set; }

        [Dependency]
        public TutorialHandUIController TutorialHandUIController { private get; set; }

        [Dependency]
        public ForegroundCurrenciesUIView ForegroundCurrenciesUIView { private get; set; }

        [Dependency]
        public UILockerController UILockerController { private get; set; }

        [Dependency]
        public GesturesBankController GesturesBankController { private get; set; }

        public QuestHintBuyFreeGold(QuestTargetModel questTargetModel)
            : base(questTargetModel)
        {

        }

        public override void run()
        {
            base.run();

            // On the normal path, BuyCurrencyUIController_Closed removes this subscription.
            GameEvents.Special[SpecialEventType.Reload] += special_reload;
         
            step1Begin();
        }

        private void special_reload()
        {
            unsubscribeAll();
        }

        /// <summary>
        /// Removes every subscription this hint can make, whatever step it has reached when the
        /// reload arrives.
        /// </summary>
        private void unsubscribeAll()
        {
            //отписка от особых событий игры
            GameEvents.Special[SpecialEventType.Reload] -= special_reload;

            //отписка от остановки движущейся руки
            ForegroundCurrenciesUIView.buyGoldButton.onClick.RemoveListener(step1End);

            //отписка от событий окна покупки
            BuyCurrencyUIController.Events[DialogEventType.OnDisplayDone] -= BuyCurrencyUIController_Opened;
            BuyCurrencyUIController.Events[DialogEventType.OnHideCompete] -= BuyCurrencyUIController_Closed;
        }

        private void startMoveHand()
        {
            RectTransform rectTransform = CanvasHelper.Canvas.transform as RectTransform;
            // The hand starts at the centre of the canvas's screen rectangle and keeps its own z,
            // so only x and y change.
            Rect rect = rectTransform.getScreenRect();

            Vector2 center = rect.center;
            Vector3 movePoint = new Vector3(center.x, center.y, TutorialHandUIController.transform.position.z);
            TutorialHandUIController.transform.position = movePoint;

            // StartCoroutine needs a MonoBehaviour, so the hand controller hosts the coroutine; 2f
            // is the move duration in seconds.
            moveHandCor = TutorialHandUIController.StartCoroutine(moveHandTo(ForegroundCurrenciesUIView.buyGoldButton, 2f));
        }
        
        /// <summary>
        /// Moves the hand in a straight line to comp over about `time` seconds, with the animator
        /// off so it does not move the hand at the same time. For time = 2, timeStep = 0.5, so at
        /// 60 fps t grows by about 0.0083 per frame, which is roughly 120 frames. The destination
        /// is read once at the start.
        /// </summary>
        private IEnumerator moveHandTo(Component comp, float time)
        {
            TutorialHandUIController.animatorEnabled = false;

            Vector3 sourcePos = TutorialHandUIController.transform.position;
            Vector3 destPos = comp.transform.position;

            float t = 0f;
            float timeStep = 1f/time;

            while(t <= 1f)
            {
                t += timeStep * Time.deltaTime;
                // On the last pass t is slightly above 1, and Vector3.Lerp clamps t to 0..1, so
                // the hand lands exactly on destPos.
                TutorialHandUIController.transform.position = Vector3.Lerp(sourcePos, destPos, t);
                yield return null;
            }

            // Reached only if the loop runs to the end; when stopMoveHand stops the coroutine
            // earlier, this line does not run.
            TutorialHandUIController.animatorEnabled = true;
        }

        private void stopMoveHand()
        {
            // Does nothing when no move was started or it has already been stopped.
            if (moveHandCor != null)
            {
                TutorialHandUIController.StopCoroutine(moveHandCor);
                moveHandCor = null;
            }
        }

        /// <summary>
        /// Step one: the lock and the listener make the buy-gold button the only way forward, and
        /// clicking it calls step1End.
        /// </summary>
        private void step1Begin()
        {
            ForegroundCurrenciesUIView.buyGoldButton.onClick.AddListener(step1End);

            TutorialHandUIController.display(ForegroundCurrenciesUIView.buyGoldButton);
            UILockerController.Lock(ForegroundCurrenciesUIView.buyGoldButton);

            GesturesBankController.disableAllGestures();

            startMoveHand();
        }

        private void step1End()
        {
            // The listener is removed first, so later clicks on the same button do not start step
            // two again.
            ForegroundCurrenciesUIView.buyGoldButton.onClick.RemoveListener(step1End);

            stopMoveHand();
            UILockerController.Unlock();
            TutorialHandUIController.hide();

            GesturesBankController.enableAllGestures();

            step2Begin();
        }

        private void step2Begin()
        {
            // The free-gold amount is the quest target's NeededCount: for example, 50 needed gives
            // an offer of 50 gold, and clicking it calls
            // BuyCurrencyUIController_OnFreeGoldBuyClick.
            int goldValue = questTargetModel.NeededCount;
            BuyCurrencyUIController.setFreeGoldMode(goldValue, BuyCurrencyUIController_OnFreeGoldBuyClick);

            // Subscribed before display, so the OnDisplayDone that follows it reaches the handler.
            BuyCurrencyUIController.Events[DialogEventType.OnDisplayDone] += BuyCurrencyUIController_Opened;
            BuyCurrencyUIController.display(BuyCurrencyUIControllerMode.Gold);
        }

        /// <summary>
        /// Runs once the dialog has finished opening. The close handler is added only now, so it
        /// reacts to the hiding of this opening only.
        /// </summary>
        private void BuyCurrencyUIController_Opened()
        {
            BuyCurrencyUIController.Events[DialogEventType.OnDisplayDone] -= BuyCurrencyUIController_Opened;
            BuyCurrencyUIController.Events[DialogEventType.OnHideCompete] += BuyCurrencyUIController_Closed;

            TutorialHandUIController.display(BuyCurrencyUIController.freeGoldTutorialPointerPosition);
            // Expects the dialog to hold at least one item.
            UILockerController.Lock(BuyCurrencyUIController.items[0].Button);
        }

        private void BuyCurrencyUIController_OnFreeGoldBuyClick()
        {
            // Hiding the dialog leads to BuyCurrencyUIController_Closed, which does the cleanup.
            BuyCurrencyUIController.hide();
            new QuestCompleteForceRequest().run(questTargetModel.Quest);
        }

        /// <summary>
        /// Final cleanup, run however the dialog was closed. It turns free-gold mode off, releases
        /// the lock and hides the hand.
        /// </summary>
        private void BuyCurrencyUIController_Closed()
        {
            BuyCurrencyUIController.Events[DialogEventType.OnHideCompete] -= BuyCurrencyUIController_Closed;
            
            BuyCurrencyUIController.unsetFreeGoldMode();
            UILockerController.Unlock();
            TutorialHandUIController.hide();

            // The last remaining subscription; after this line the hint holds no listeners.
            GameEvents.Special[SpecialEventType.Reload] -= special_reload;
        }
    }
}
