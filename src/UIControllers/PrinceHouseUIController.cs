/*
 * Runs the tabbed house dialog, keeping one tab selected and its content bound to the shared
 * ScrollRect. display opens the achievements tab when the user has rewarded achievements, or else
 * the collections tab when collections have been collected. Otherwise it restores the last
 * selected tab, or the first tab if none was selected. Scroll requests go to the current content.
 */
using Controllers;
using IoC;
using System;
using System.Collections.Generic;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace UIControllers
{
	/// <summary>
	/// Serializable so the tab and content pairs can be set in the inspector list TabContentMap.
	/// </summary>
	[Serializable]
	public class PrinceHouseUIControllerTabContentPair
	{
		public PrinceHouseTabUIController Tab;

		public PrinceHouseTabContentUIController Content;
	}

	public class PrinceHouseUIController : DialogUIController
	{
		private Lazy.LazyDependency<UserController> _userController = new Lazy.LazyDependency<global::Controllers.UserController>(true);
		protected UserController userController
		{
			get
			{
				return _userController.Force;
			}
		}

		private PrinceHouseTabContentUIController _curContent;

		public ScrollRect Scroll;

		private PrinceHouseTabUIController selectedTab;

		public List<PrinceHouseUIControllerTabContentPair> TabContentMap;

		protected override void Awake()
		{
			base.Awake();
			// Registered in the IoC container so other code can resolve this dialog.
			IoCContainer.RegisterInstance<PrinceHouseUIController>(this);
		}

		public override void display()
		{
 		    if (userController.Model.HasRewardedAchievements)
			{
                display(PrinceHouseTab.Achievements);
			    return;
			}
            if (userController.Model.HasCollectedCollections)
            {
                display(PrinceHouseTab.Collections);
                return;
            }

			base.display();

			if (selectedTab == null)
			{
                tabTapped(TabContentMap[0].Tab);
			}
			else
			{
				curContent = TabContentMap.Find(pair => pair.Tab == selectedTab).Content;
				curContent.display();
			}
		}

		public void display(PrinceHouseTab tab)
		{
			base.display();
			tabTapped(TabContentMap.Find(pair => pair.Tab.Type == tab).Tab);
		}

		private PrinceHouseTabContentUIController curContent
		{
			get
			{
				return _curContent;
			}
			set
			{
				// Clearing all listeners leaves only the current content receiving scroll changes.
				Scroll.onValueChanged.RemoveAllListeners();
				_curContent = value;
				Scroll.onValueChanged.AddListener(_curContent.onScrollValueChanged);
			}
		}

		public void scrollToReward(string kind)
		{
			curContent.scrollToReward(kind);
		}

		public void scrollToCollection(string kind)
		{
			curContent.scrollToCollection(kind);
		}

		public void tabTapped(PrinceHouseTabUIController tappedTap)
		{
			if (selectedTab != null)
			{
				selectedTab.Interactable = true;
				TabContentMap.Find(pair => pair.Tab == selectedTab).Content.hide();
			}

			selectedTab = tappedTap;

			// The selected tab's button stays disabled until another tab is tapped, which
			// re-enables it and hides its content.
			selectedTab.Interactable = false;
			curContent = TabContentMap.Find(pair => pair.Tab == selectedTab).Content;
			curContent.display();

			Scroll.content = curContent.gameObject.transform as RectTransform;
		}
	}
}
