/*
 * Tracks the objects that hold stardust and shows the button only while at least one is tracked. A
 * click collects from all of them locally, then sends one request listing them.
 */
using System.Collections.Generic;
using Controllers;
using IoC;
using UnityEngine.UI;

namespace UIControllers
{
	/// <summary>
	/// Button shown while objects hold stardust; a click collects it from all of them in one
	/// request.
	/// </summary>
	public class CollectAllStardustsButtonUIController : LoggableBehaviour
	{
		public Button Button;

		private List<IAbstractObjectController> stardustHolders = new List<IAbstractObjectController>();

		protected override void Awake()
		{
			base.Awake();
			IoCContainer.RegisterInstance(this);
			refresh();
		}

		public void trackStardustHolder(IAbstractObjectController stardustHolder)
		{
			// Duplicates are ignored, so each holder appears once and a single untrack removes it.
			if (!stardustHolders.Contains(stardustHolder))
			{
				stardustHolders.Add(stardustHolder);
			}
			refresh();
		}

		public void untrackStardustHolder(IAbstractObjectController stardustHolder)
		{
			stardustHolders.Remove(stardustHolder);
			refresh();
		}

		public void reset()
		{
			stardustHolders.Clear();
			refresh();
		}

		public void collectAll()
		{
			if (stardustHolders.Count == 0)
			{
				return;
			}
			// The copy keeps the holders for the request while the tracked list is emptied before
			// any collect call runs.
			var collected = new List<IAbstractObjectController>(stardustHolders);
			stardustHolders.Clear();
			foreach (var stardustHolder in collected)
			{
				stardustHolder.StardustController.collect(false);
			}
			new CollectStardustRequest().run(collected);
			refresh();
		}

		private void refresh()
		{
			Button.gameObject.SetActive(stardustHolders.Count > 0);
		}
	}
}
