/*
 * Renders one order: the user's stock against the required amount, an icon, two income prices, and
 * a cooldown countdown with a speedup cost. setModel stores the model and calls refresh. refresh
 * picks the Cooldown, Enough or NotEnough state, sets that trigger on the states Animator a frame
 * later, and enables CompleteButton only for Enough. When a cooldown ends or is sped up, the same
 * model is queued through ReplaceModel and leaf animator triggers run.
 * OrderUIControllerDisplayBehaviour then calls applyReplaceModel.
 */
using UnityEngine;
using UnityDI;
using UnityEngine.UI;
using Models;
using System.Collections;
using Controllers;
using Lazy;
using Events;
using Utils;

namespace UIControllers
{
	public class OrderUIController : DependentBehaviour
	{
		
		/// <summary>
		/// Animator parameter ids are hashed once and shared by the states and leaf animators.
		/// </summary>
		public static int EnoughParam = Animator.StringToHash("Enough");
		public static int NotEnoughParam = Animator.StringToHash("Not Enough");
		public static int CooldownParam = Animator.StringToHash("Cooldown");
		public static int ChangeParam = Animator.StringToHash("Change");
		public static int ReplaceModelAssignedParam = Animator.StringToHash("Replace Model Assigned");
		public static int DisplayedParam = Animator.StringToHash("Displayed");

		private Animator leafAnimator;
		private Animator statesAnimator;

		private OrderModel model;
		/// <summary>
		/// Model held between the ReplaceModel setter and applyReplaceModel; null otherwise.
		/// </summary>
		private OrderModel replaceModel;

		public Text AmountLabel;
		public Image Icon;
		public ResourceRendererUIController PriceA;
		public ResourceRendererUIController PriceB;
		public Text CooldownLabel;
		public ResourceRendererUIController SpeedupCost;
		public Button CompleteButton;

		protected OrdersController ordersController { 
			get {
				return _ordersController.Force;
			}
		}
		private LazyDependency<OrdersController> _ordersController = new LazyDependency<OrdersController>();

		protected UserController userController { 
			get {
				return _userController.Force;
			}
		}
		private LazyDependency<UserController> _userController = new LazyDependency<UserController>(true);

		protected OrdersNotificationsController ordersNotificationsController { 
			get {
				return _ordersNotificationsController.Force;
			}
		}
		private LazyDependency<OrdersNotificationsController> _ordersNotificationsController = new LazyDependency<OrdersNotificationsController>();

		protected LocalizationController localizationController { 
			get {
				return _localizationController.Force;
			}
		}
		private LazyDependency<LocalizationController> _localizationController = new LazyDependency<LocalizationController>();

		protected ITimeProvider timeProvider { 
			get {
				return _timeProvider.Force;
			}
		}
		private LazyDependency<ITimeProvider> _timeProvider = new LazyDependency<ITimeProvider>();

		protected HintsBank hintsBank { 
			get {
				return _hintsBank.Force;
			}
		}
		private LazyDependency<HintsBank> _hintsBank = new LazyDependency<HintsBank>();

		protected SpritesLoader spritesLoader { 
			get {
				return _spritesLoader.Force;
			}
		}
		private LazyDependency<SpritesLoader> _spritesLoader = new LazyDependency<SpritesLoader>();

		protected override void Awake()
		{
			base.Awake();
			statesAnimator = GetComponent<Animator>();
			// The search starts at the parent, so this object's own states Animator is never
			// returned; the leaf's GameObject is what IsActive toggles.
			leafAnimator = transform.parent.GetComponentInParent<Animator>(); 
		}

		private void OnEnable()
		{
			// Subscribed only while enabled, so disabled entries ignore resource changes.
			Events.GameEvents.Resource[Events.ResourceEventType.Changed] += resourceChanged;
		}

		private void OnDisable()
		{
			Events.GameEvents.Resource[Events.ResourceEventType.Changed] -= resourceChanged;
		}

		public void refresh(bool fullRefresh = true)
		{
			buildUp.force();

			var resource = userController.getResource(model.Resource.Kind);
			// For example, a stock of 3 against a requirement of 5 reads "3/5".
			AmountLabel.text = string.Format("{0}/{1}", resource.Amount, model.Resource.Amount);

			// A partial refresh (false), as done from resourceChanged, updates only the label, the
			// state and the button.
			if (fullRefresh)
			{
				spritesLoader.LoadSpriteToImageAsync(model.Resource.Kind, Icon, true);

				// Income must have at least two entries.
				PriceA.Resource = model.Income[0];
				PriceB.Resource = model.Income[1];

				if (model.CooldownTimeRest != null)
				{
					startCooldownTimer();
				}
				else
				{
					stopCooldownTimer();
				}
			}

			// A pending cooldown wins: 5 of 5 with time left still gives Cooldown; without a
			// cooldown, 5 of 5 gives Enough and 4 of 5 gives NotEnough.
			int param = model.CooldownTimeRest != null ? CooldownParam : resource.Amount >= model.Resource.Amount ? EnoughParam : NotEnoughParam;
			StartCoroutine(lateSetStateTrigger(param));

			CompleteButton.interactable = (param == EnoughParam);
		}

		private IEnumerator lateSetStateTrigger(int trigger)
		{
			yield return null;
			statesAnimator.SetTrigger(trigger);
		}

		/// <summary>
		/// Only changes of the same resource type as the order's requirement refresh, and only
		/// while a model is set.
		/// </summary>
		void resourceChanged(IResource resource)
		{
			if (model != null && resource.sameTypeAs(model.Resource))
			{
				refresh(false);
			}
		}

		/// <summary>
		/// Runs once a second while the cooldown lasts; when the model or its remaining time is
		/// gone, it ends the cooldown.
		/// </summary>
		void cooldownTimer()
		{
			if (model != null && model.CooldownTimeRest != null)
			{
				CooldownLabel.text = model.CooldownTimeRest.Value.toDateString();
				SpeedupCost.Resource = model.SpeedupCost;
			}
			else
			{
				cooldownExpired();
			}
		}

		/// <summary>
		/// Re-queues the current model so the leaf change animation reapplies it, then asks the
		/// notifications controller to recheck completable orders.
		/// </summary>
		private void cooldownExpired()
		{
			stopCooldownTimer();
			ReplaceModel = model;
			change();
			ordersNotificationsController.CheckOrdersForComplete();
		}

		/// <summary>
		/// Write-only; each assignment fires ReplaceModelAssigned on the leaf animator, even for
		/// the same model.
		/// </summary>
		public OrderModel ReplaceModel
		{
			set
			{
				replaceModel = value;
				leafAnimator.SetTrigger(ReplaceModelAssignedParam);
			}
		}

		/// <summary>
		/// Applies the queued model without forcing the Displayed trigger, then clears the queue.
		/// </summary>
		public void applyReplaceModel()
		{
			setModel(replaceModel, false);
			replaceModel = null;
		}

		/// <summary>
		/// A null model skips refresh and leaves the previous labels on screen.
		/// </summary>
		public void setModel(OrderModel value, bool forceDisplayedState = true)
		{
			if (forceDisplayedState)
			{
				leafAnimator.SetTrigger(DisplayedParam);
			}
			model = value;
			if (model != null)
			{
				refresh();
			}
		}

		public OrderModel getModel()
		{
			return model;
		}

		public void showHint()
		{
			string str = model.Resource.Kind;
			hintsBank.CommonHintA.Description.text = str + "_desc";
			hintsBank.CommonHintA.show(Icon.rectTransform, str , true, SpeechBalloonHintKind.Default);
		}

		private void change()
		{
			leafAnimator.SetTrigger(ChangeParam);
		}

		/// <summary>
		/// The method is invoked by name, so renaming cooldownTimer breaks both start and stop.
		/// </summary>
		private void startCooldownTimer()
		{
			this.InvokeRepeatingUnique("cooldownTimer", 0f, 1f);
		}

		private void stopCooldownTimer()
		{
			CancelInvoke("cooldownTimer");
		}

		public void complete()
		{
			ordersController.orderComplete(this);
			change();
		}

		public void discard()
		{
			ordersController.orderDisacard(this);
			change();
		}

		/// <summary>
		/// The speedup is recorded in the controller first, then the cooldown ends at once.
		/// </summary>
		public void cooldownSpeedup()
		{
			ordersController.orderCooldownSpeedup(this);
			cooldownExpired();
		}

		/// <summary>
		/// Reads and toggles the leaf object that contains this entry, which hides the whole order.
		/// </summary>
		public bool IsActive
		{
			get
			{
				return leafAnimator.gameObject.activeSelf;
			}
			set
			{
				leafAnimator.gameObject.SetActive(value);
			}
		}
	}
}
