/*
 * Shows one collection element's icon, contour and amount, and sets the Animator's Have flag when
 * the amount is above zero. The owning collection row assigns Element. While enabled, the element
 * also redraws on element change events, and it redraws on enable to pick up changes made while it
 * was disabled.
 */
using UnityEngine;
using Controllers;
using Models;
using UnityEngine.UI;
using UnityDI;
using Events;

namespace UIControllers
{
	public class CollectionElementUIController : DependentBehaviour
	{
		public static int HaveParam = Animator.StringToHash("Have");

		[Dependency]
		public SpritesLoader SpriteLoader { private get; set; }

		private Animator animator;
		private CollectionElement element;

		public Image Contour;

		public Image Icon;

		public Text AmountLabel;

		public Color HaveColor;

		public Color HavenotColor;

		public CollectionElement Element
		{
			get
			{
				return element;
			}
			set
			{
				// A null value passes this check, so the sprite is loaded only for a non-null
				// element.
				if (element == null || element != value)
				{
					buildUp.force();
					element = value;
					if (element != null)
						Icon.overrideSprite = Contour.overrideSprite = SpriteLoader.LoadSprite(element.Kind);
				}
				refreshLabel();
			}
		}

		private void refreshLabel()
		{
			if (element != null)
			{
				AmountLabel.text = element.Amount.ToString();
				animator.SetBool(HaveParam, element.Amount > 0);
			}
		}

		protected override void Awake()
		{
			base.Awake();
			animator = GetComponent<Animator>();

		}

		private void OnEnable()
		{
			GameEvents.Collection[CollectionEventType.ElementChanged] += ElementChangedHandler;
			refreshLabel();
		}

		private void OnDisable()
		{
			GameEvents.Collection[CollectionEventType.ElementChanged] -= ElementChangedHandler;
		}

		private void ElementChangedHandler(CollectionElement changedCollectionElement)
		{
			// Only events about the element shown here redraw the label.
			if (element != null && element == changedCollectionElement)
			{
				element = changedCollectionElement;
				refreshLabel();
			}
		}
	}
}
