/*
 * Fills the collections tab with one row per collection in the models directory, orders the rows
 * by collectability, and points the player at a row on request. A scroll request moves this
 * content so the target row comes into view. It then shows the tutorial hand on the row's collect
 * button when that button is enabled, or an arrow at its label otherwise. Scrolling or disabling
 * the tab hides both.
 */
using System.Collections.Generic;
using UnityEngine;
using Models;
using Controllers;
using IoC;
using UnityDI;

namespace UIControllers
{
	public class CollectionsUIController : GeneratedPrinceHouseTabUIController<CollectionUIController, CollectionGeneralModel>
	{
		[Dependency]
		public TutorialHandUIController TutorialHandUIController { private get; set; }

		[Dependency]
		public TutorialArrowForUIElemsUIController TutorialArrowForUIElemsUIController { private get; set; }
		
		protected override CollectionGeneralModel[] getGeneralModels()
		{
			CollectionGeneralModel[] a = new CollectionGeneralModel[ModelsDirectory.Collections.Values.Count];
			// Rows follow the dictionary's value order until sortItems reorders them.
			ModelsDirectory.Collections.Values.CopyTo(a, 0);
			return a;
		}

		protected override void setItemModel(CollectionUIController item, CollectionGeneralModel model)
		{
			item.Collection = model;
		}

		protected override void sortItems()
		{
			CollectionUIController[] collectionItemControllers = getActiveItems();

			// Starting at sibling 1, collectible rows come first, then rows with elements, then
			// empty rows; each placement advances its own group's counter and every later group's.
			int startCollect = 1;
			int startInCollect = 1;
			int startInElementsCollect = 1;

			foreach (CollectionUIController cuic in collectionItemControllers)
			{
				if(cuic.canCollect)
				{
					cuic.transform.SetSiblingIndex(startCollect);
					startCollect ++;
					startInCollect ++;
				    startInElementsCollect++;
					continue;
				}
				if(cuic.elementsCount > 0)
				{
					cuic.transform.SetSiblingIndex(startInCollect);
					startInCollect ++;
                    startInElementsCollect++;
					continue;
				} else
				{
					cuic.transform.SetSiblingIndex(startInElementsCollect);
					startInElementsCollect++;
				}
			}
		}

		private void hideTutorialElems()
		{
			// Either dependency may be null here, and each one is hidden only when present.
			if (TutorialHandUIController != null)
			{
				TutorialHandUIController.hide();
			}
			if (TutorialArrowForUIElemsUIController != null)
			{
				TutorialArrowForUIElemsUIController.hide();
			}
		}

		private void OnDisable()
		{
			hideTutorialElems();
		}

		public override void onScrollValueChanged(Vector2 val)
		{
			base.onScrollValueChanged(val);
			hideTutorialElems();
		}

		public override void scrollToReward(string kind)
		{
			base.scrollToReward(kind);

			CollectionUIController tHandPlace = null;
			// Only active rows are searched; the first one whose first reward kind matches is
			// used, and no match leaves the view as it is.
			CollectionUIController[] collections = GetComponentsInChildren<CollectionUIController>();
			foreach (var collection in collections)
			{
				if (collection.Collection.Reward[0].Kind == kind)
				{
					tHandPlace = collection;
					break;
				}
			}

			scrollTo(tHandPlace);
		}

		public override void scrollToCollection(string kind)
		{
			base.scrollToCollection(kind);

			CollectionUIController tHandPlace = null;
			CollectionUIController[] collections = GetComponentsInChildren<CollectionUIController>();
			foreach (var collection in collections)
			{
				if (collection.Collection.Kind == kind)
				{
					tHandPlace = collection;
					break;
				}
			}

			scrollTo(tHandPlace);
		}

		private void scrollTo(CollectionUIController target)
		{
			if (target != null)
			{
				var myTransform = transform as RectTransform;
				// Sets the content's y to the negated row y minus half the row's height: a row at
				// y -300 with height 100 gives 250.
				myTransform.anchoredPosition = new Vector2(myTransform.anchoredPosition.x, -(target.transform as RectTransform).anchoredPosition.y - (target.transform as RectTransform).sizeDelta.y / 2);
				if (target.CollectRewardButton.interactable)
				{
					TutorialHandUIController.display(target.CollectRewardButton);
				}
				else
				{
					TutorialArrowForUIElemsUIController.display(target.KindLabel);
				}
			}
		}
	}
}
