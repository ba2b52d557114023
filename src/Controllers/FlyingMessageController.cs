/*
 * Spawns pooled floating UI elements (expense, income, income-with-icon and text messages) as
 * children of this object and places them at a given point, at the origin of this object's Canvas,
 * or above an object's screen rect. Messages tied to an object controller are rate-limited per
 * object through emitTrack. A message for the same object within SameObjectMessageTimeout is
 * dropped. Accepted messages alternate left and right by XOffset. A per-object coroutine forgets
 * the object 5 seconds after its last accepted message. Shown elements go back to their pools
 * through the release overloads. Awake builds the pools from the prototype fields, so those must
 * be assigned in the scene.
 */
namespace Controllers
{
    using System.Collections;
    using System.Collections.Generic;

    using IoC;

    using Lazy;
    using Models;
    using UIControllers;
    using UnityDI;
    using UnityEngine;
    using Time = UnityEngine.Time;


    public class FlyingMessageController: DependentBehaviour
    {
        /// <summary>
        /// Per object controller: its message counter, the Time.time of its last accepted message,
        /// and the pending cleanup coroutine.
        /// </summary>
        private Dictionary<IAbstractObjectController, ObjectControllerMessageEmitData> emitTrack;
        private GameObjectsPool<FlyingExpenseUIController> expensePool;
        private GameObjectsPool<FlyingMessageUIController> messagePool;
        private GameObjectsPool<FlyingIncomeUIController> incomePool;
        private GameObjectsPool<FlyingIncomeWithIconUIController> incomeWithIconPool;
        public FlyingExpenseUIController ExpensePrototype;
        public FlyingMessageUIController MessageProrotype;
        public FlyingIncomeUIController IncomePrototype;
        public FlyingIncomeWithIconUIController IncomeWithIconPrototype;
        /// <summary>
        /// Seconds, measured against Time.time, during which further messages for the same object
        /// controller are dropped.
        /// </summary>
        public float SameObjectMessageTimeout;
        public float XOffset = 10f;
        /// <summary>
        /// Resolved from the Canvas component on this GameObject on first use of Force, not in
        /// Awake.
        /// </summary>
        private SimpleLazy<Canvas> canvas;


        protected override void Awake()
        {
            base.Awake();
            // Registered so other code can resolve this controller from the IoC container.
            IoCContainer.RegisterInstance<FlyingMessageController>(this);
            emitTrack = new Dictionary<IAbstractObjectController, ObjectControllerMessageEmitData>();
            expensePool = new GameObjectsPool<FlyingExpenseUIController>(ExpensePrototype);
            messagePool = new GameObjectsPool<FlyingMessageUIController>(MessageProrotype);
            incomePool = new GameObjectsPool<FlyingIncomeUIController>(IncomePrototype);
            incomeWithIconPool = new GameObjectsPool<FlyingIncomeWithIconUIController>(IncomeWithIconPrototype);

            canvas = new SimpleLazy<Canvas>(() => new LazyInitializerResult<Canvas>(GetComponent<Canvas>()));
        }


        /// <summary>
        /// Restarted on every accepted message, so an entry lives 5 seconds after the last one. The
        /// next message after that starts again at counter 1.
        /// </summary>
        private IEnumerator cleanTrackCoroutine(IAbstractObjectController objectController)
        {
            yield return new WaitForSeconds(5f);
            emitTrack.Remove(objectController);
        }


        /// <summary>
        /// Returns null when the message must be dropped, otherwise the object's updated counter.
        /// Example: first message creates the entry, counter 1 (odd, shift -XOffset). A second
        /// message 0.2 s later with a 0.5 s timeout returns null. One after 0.6 s gives counter 2
        /// (+XOffset).
        /// </summary>
        private int? trackObjectControllerMessage(IAbstractObjectController objectController)
        {
            ObjectControllerMessageEmitData trackData;
            try
            {
                // An unknown key makes the indexer throw KeyNotFoundException, which leads to the
                // catch branch that creates and stores a fresh entry.
                trackData = emitTrack[objectController];
                if(Time.time - trackData.LastMessageTimestamp < SameObjectMessageTimeout)
                    return null;
            }
            catch (KeyNotFoundException exception)
            {
                LogException(exception);
                trackData = new ObjectControllerMessageEmitData();
                emitTrack[objectController] = trackData;
            }

            trackData.Counter++;
            trackData.LastMessageTimestamp = Time.time;
            
            // Cancel the earlier cleanup timer so only the one started below can remove the entry.
            if(trackData.CleanTrackCoroutine != null)
                StopCoroutine(trackData.CleanTrackCoroutine);
            trackData.CleanTrackCoroutine = StartCoroutine(cleanTrackCoroutine(objectController));

            return trackData.Counter;
        }




        /// <summary>
        /// Reparents without keeping the world position, then moves the element to the last sibling
        /// so it draws above the other children. The world position is set only after reparenting.
        /// </summary>
        public void emit(RectTransform message, Vector2 position)
        {
            message.SetParent(transform, false);
            message.SetSiblingIndex(transform.childCount - 1);
            message.position = position;
        }


        /// <summary>
        /// World-space point of the canvas origin.
        /// </summary>
        public void emit(RectTransform message)
        {
            emit(message, canvas.Force.transform.TransformPoint(Vector2.zero));
        }


        private void emitExpence(IResource expense, Vector2 position)
        {
            var expenseUI = expensePool.Get();
            expenseUI.Resource = expense;
            emit(expenseUI.transform as RectTransform, position);
        }

        /// <summary>
        /// Places the expense just above the top edge (yMax) of the object's screen rect, shifted
        /// sideways by the tracked counter's parity. Dropped entirely when rate-limited.
        /// </summary>
        public void emitExpence(IResource expense, IAbstractObjectController objectController)
        {
            var tryCounter = trackObjectControllerMessage(objectController);

            if(tryCounter == null)
                return;

            var rect = objectController.ScreenRect;
            emitExpence(expense, new Vector2(rect.center.x + (tryCounter.Value % 2 == 0 ? XOffset : -XOffset), rect.yMax));
        }


        public void emitIncome(IResource income)
        {
            var incomeUI = incomePool.Get();
            incomeUI.Resource = income;
            // Income uses this object's own origin, not the canvas origin, and is never
            // rate-limited.
            emit(incomeUI.transform as RectTransform, transform.TransformPoint(Vector2.zero));
        }


        public void emitIncomeWithIcon(IResource income)
        {
            var incomeUI = incomeWithIconPool.Get();
            incomeUI.Resource = income;
            emit(incomeUI.transform as RectTransform, transform.TransformPoint(Vector2.zero));
        }


        /// <summary>
        /// No object controller here, so no rate limiting or sideways offset.
        /// </summary>
        public void emitExpence(IResource expense)
        {
            emitExpence(expense, canvas.Force.transform.TransformPoint(Vector2.zero));
        }


        public void emit(string message, Vector2 position)
        {
            var messageUI = messagePool.Get();
            messageUI.Text = message;
            emit(messageUI.transform as RectTransform, position);
        }


        public void emit(string message)
        {
            emit(message, canvas.Force.transform.TransformPoint(Vector2.zero));
        }


        /// <summary>
        /// Same rate limiting and left/right placement as the expense overload that takes an object
        /// controller.
        /// </summary>
        public void emit(string message, IAbstractObjectController objectController)
        {
            var tryCounter = trackObjectControllerMessage(objectController);

            if(tryCounter == null)
                return;

            var rect = objectController.ScreenRect;
            emit(message, new Vector2(rect.center.x + (tryCounter.Value % 2 == 0 ? XOffset : -XOffset), rect.yMax));
        }


        /// <summary>
        /// Checks the component types in a fixed order and releases the first match to its pool. An
        /// object carrying none of them is left as it is.
        /// </summary>
        public void release(GameObject gameObject)
        {
            FlyingExpenseUIController expenseUIController;

            expenseUIController = gameObject.GetComponent<FlyingExpenseUIController>();
            if(expenseUIController != null)
            {
                release(expenseUIController);
                return;
            }

            FlyingMessageUIController messageUIController;

            messageUIController = gameObject.GetComponent<FlyingMessageUIController>();
            if(messageUIController != null)
            {
                release(messageUIController);
                return;
            }

            FlyingIncomeUIController incomeUIController;

            incomeUIController = gameObject.GetComponent<FlyingIncomeUIController>();
            if(incomeUIController != null)
            {
                release(incomeUIController);
                return;
            }

            FlyingIncomeWithIconUIController incomeWithIconUIController;

            incomeWithIconUIController = gameObject.GetComponent<FlyingIncomeWithIconUIController>();
            if(incomeWithIconUIController != null)
            {
                release(incomeWithIconUIController);
                return;
            }
        }


        public void release(FlyingExpenseUIController expence)
        {
            expensePool.Release(expence);
        }


        public void release(FlyingIncomeUIController income)
        {
            incomePool.Release(income);
        }


        public void release(FlyingIncomeWithIconUIController income)
        {
            incomeWithIconPool.Release(income);
        }


        public void release(FlyingMessageUIController message)
        {
            messagePool.Release(message);
        }
    }
}
