/*
 * Shows one collection row: the kind label, the first reward's icon and amount, the element slots,
 * and a collect button enabled only when the user's collection of that kind has Count above zero.
 * Assigning Collection redraws the row and pushes the user's element entries into the child slots
 * by position. While enabled, element change events keep the button state current. collectReward
 * applies the reward locally, sends the request and shows the income message, and canCollect and
 * elementsCount feed the tab's sorting.
 */
using Controllers;
using Events;
using IoC;
using Lazy;
using Models;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace UIControllers
{
	public class CollectionUIController : DependentBehaviour, IPaintableRow
	{
		private Lazy.LazyDependency<FlyingMessageController> _flyingMessageController = new Lazy.LazyDependency<FlyingMessageController>(false);
		protected FlyingMessageController flyingMessageController
		{
			get
			{
				return _flyingMessageController.Force;
			}
		}

		[Dependency]
		public UserController UserController { private get; set; }

		[Dependency]
		public SpritesLoader SpriteLoader { private get; set; }

		[Dependency]
		public TutorialHandUIController TutorialHandUIController { private get; set; }

		private CollectionGeneralModel collectionGeneralModel;

		public Image Background;
		public Image Delimiter;

		public Text KindLabel;

		public Image HelpIcon;

		public Image RewardIcon;

		public Text RewardCount;

		public Button CollectRewardButton;

		protected override void Awake()
		{
			base.Awake();
			// The Background field is replaced by this object's own Image.
			Background = GetComponent<Image>();
			// A tap on the collect button also hides the tutorial hand.
			CollectRewardButton.onClick.AddListener(hideTutorialElems);
		}

		public Color Color
		{
			set
			{
				Background.color = value;
			}
		}

		public Color DelimiterColor
		{
			set
			{
				Delimiter.color = value;
			}
		}

		private void hideTutorialElems()
		{
			TutorialHandUIController.hide();
		}

		private void OnEnable()
		{
			GameEvents.Collection[CollectionEventType.ElementChanged] += ElementChangedHandler;
		}

		private void OnDisable()
		{
			GameEvents.Collection[CollectionEventType.ElementChanged] -= ElementChangedHandler;
		}

		private void ElementChangedHandler(CollectionElement collectionElement)
		{
			// Events can arrive before any model is assigned.
			if (collectionGeneralModel == null)
			{
				return;
			}

			try
			{
				refreshCollectRewardButton(UserController.Model.getCollection(collectionGeneralModel.Kind));
			}
			catch (System.Collections.Generic.KeyNotFoundException e)
			{
				LogException(e);
				refreshCollectRewardButton(null);
			}
		}

		private void refreshCollectRewardButton(CollectionModel collectionModel)
		{
			CollectRewardButton.interactable = collectionModel != null && collectionModel.Count > 0;
		}

		private void refreshElements(CollectionModel collectionModel)
		{
			// Inactive slots are included, and slot i shows definition element i, so there must be
			// at least as many slots as Elements; a null collection model clears every slot.
			var elements = GetComponentsInChildren<CollectionElementUIController>(true);
			for (int i = 0; i < collectionGeneralModel.Elements.Count; i++)
			{
				var collectionElementModel = collectionModel != null ? collectionModel.getCollectionElement(collectionGeneralModel.Elements[i]) : null;
				elements[i].Element = collectionElementModel;
			}
		}

		private CollectionModel getCollectionModel()
		{
			// Forces buildUp before reading the injected UserController, since this is reached
			// from the Collection setter and from the sort properties.
			buildUp.force();
			return UserController.Model.getCollection(collectionGeneralModel.Kind);
		}

		private void refresh()
		{
			CollectionModel collectionModel = getCollectionModel();

			KindLabel.text = collectionGeneralModel.Kind;

			SpriteLoader.LoadSpriteToImage(ResourcesFactory.getResourceFewKind(collectionGeneralModel.Reward[0].Kind), RewardIcon);
			RewardCount.text = string.Format("x{0}", collectionGeneralModel.Reward[0].Amount);

			refreshCollectRewardButton(collectionModel);
			refreshElements(collectionModel);
		}

		public CollectionGeneralModel Collection
		{
			get
			{
				return collectionGeneralModel;
			}
			set
			{
				// A new model redraws the labels and reward; the same model only refreshes the
				// button and the slots.
				if (collectionGeneralModel != value)
				{
					collectionGeneralModel = value;
					refresh();
				}
				else
				{
					refreshCollectRewardButton(getCollectionModel());
					refreshElements(getCollectionModel());
				}
			}
		}

		public void collectReward()
		{
			// Local state is updated before the request is sent, and then the first reward is
			// shown as flying income.
			UserController.collectCollectionReward(collectionGeneralModel);
			new CollectCollectionRewardRequest().run(collectionGeneralModel);

			flyingMessageController.emitIncomeWithIcon(collectionGeneralModel.Reward[0]);
		}

		public void showHint()
		{
			var hintsBank = IoCContainer.Resolve<HintsBank>();
			hintsBank.CollectionHintUIController.Description.text = collectionGeneralModel.Kind + "_desc";
			RectTransform target = HelpIcon.rectTransform;
			hintsBank.CollectionHintUIController.show(target, collectionGeneralModel.Kind, true, SpeechBalloonHintKind.Default);
		}

		public bool canCollect
		{
			get
			{
				CollectionModel cm = getCollectionModel();
				return cm != null && cm.Count > 0;
			}
		}

		public int elementsCount
		{
			get
			{
				CollectionModel cm = getCollectionModel();
				return cm != null ? cm.elementsCount : 0;
			}
		}
	}
}
