/*
 * Shared base for the achievements and collections tabs. display gets the models from the
 * subclass, binds each one to a pooled item row, lets the subclass sort the rows, hides unused
 * rows and asks the RowPainter to repaint. Subclasses supply getGeneralModels, setItemModel and
 * sortItems.
 */
using UnityEngine;
using UnityDI;
using IoC;
using Models;
using System.Collections.Generic;
using Controllers;
using UnityEngine.UI;

namespace UIControllers
{
	public abstract class GeneratedPrinceHouseTabUIController<TItemUIController, TGeneralModel> : PrinceHouseTabContentUIController
	where TItemUIController : Component
	{
		[Dependency]
		public ModelsDirectory ModelsDirectory { get; protected set; }

		private List<TItemUIController> itemsPool;

		public TItemUIController Prototype;

		protected TItemUIController[] getActiveItems()
		{
			return transform.GetComponentsInChildren<TItemUIController>(false);
		}

		public override void display()
		{
			base.display();

			buildUp.force();

			if (itemsPool == null)
			{
				// The pool starts from the active item rows present on first display and only
				// grows after that.
				itemsPool = new List<TItemUIController>(GetComponentsInChildren<TItemUIController>());
			}

			TGeneralModel[] models = getGeneralModels();

			TItemUIController item;
			int i;
			for (i = 0; i < models.Length; i++)
			{
				if (i < itemsPool.Count)
				{
					item = itemsPool[i];
					if (!item.gameObject.activeSelf)
					{
						item.gameObject.SetActive(true);
					}
				}
				else
				{
					// Each extra model gets a copy of Prototype under this transform, placed at
					// sibling i + 1 so that index 0 stays free.
					item = Object.Instantiate(Prototype);
					item.transform.SetParent(transform, false);
					itemsPool.Add(item);

					item.transform.SetSiblingIndex(i + 1);
				}

				setItemModel(item, models[i]);

				if (!item.gameObject.activeSelf)
					item.gameObject.SetActive(true);
			}

			sortItems();

			// Rows past the model count stay in the pool but are made inactive.
			for (int j = i; j < itemsPool.Count; j++)
			{
				itemsPool[j].gameObject.SetActive(false);
			}

			GetComponentInChildren<RowPainter>().repaint();
		}

		public override void hide()
		{
			StopAllCoroutines();
			base.hide();
		}

		protected abstract TGeneralModel[] getGeneralModels();

		protected abstract void setItemModel(TItemUIController item, TGeneralModel model);

		protected abstract void sortItems();
	}
}
