/*
 * Fills the achievements tab with one row per achievement kind in the models directory and orders
 * the rows by the state each row worked out. For each kind, getGeneralModels picks the directory
 * entry for the user's lowest listed level, or the last entry when the user has none. The base
 * class binds these models to pooled rows through setItemModel and then calls sortItems.
 */
using System.Collections.Generic;
using UnityEngine;
using Models;
using Controllers;
using IoC;
using System;
using Utils;
using UnityDI;
using System.Linq;

namespace UIControllers
{
	public class AchievementsUIController : GeneratedPrinceHouseTabUIController<AchievementUIContrtoller, AchievementGeneralModel>
	{
		/// <summary>
		/// Resolved lazily through Force on first use in getGeneralModels.
		/// </summary>
		private Lazy.LazyDependency<UserController> UserController;

		protected override void Awake ()
		{
			base.Awake ();
			UserController = new Lazy.LazyDependency<global::Controllers.UserController> (false, null);
		}

        protected override AchievementGeneralModel[] getGeneralModels()
        {
            var achievements = UserController.Force.Model.Achiemenets;
            // One slot per kind, since the directory holds as many values as keys.
            var resultAchievements = new AchievementGeneralModel[ModelsDirectory.Achievements.Values.Count];

            int i = 0;
            foreach (var achievementKind in ModelsDirectory.Achievements.Keys)
            {
                List<AchievementModel> userAchiecments;
                if (achievements.TryGetValue(achievementKind, out userAchiecments) && userAchiecments.Count > 0)
                {
                    // Directory lists are indexed by level - 1: user levels {2, 3} pick index 1.
                    int level = userAchiecments.Min(testedAchievement => testedAchievement.AchievementLevel);
                    resultAchievements[i++] = ModelsDirectory.Achievements[achievementKind][level - 1];
                }
                else
                {
                    resultAchievements[i++] = ModelsDirectory.Achievements[achievementKind].Last();
                }
            }

            return resultAchievements;
        }

        protected override void setItemModel(AchievementUIContrtoller item, AchievementGeneralModel model)
		{
			item.Achievement = model;
		}

        protected override void sortItems()
        {
            var achievementUiControllers = getActiveItems();

            // Rows are placed from sibling index 1, which leaves index 0 to whatever child sits
            // there. Each counter marks where the next row of its group goes, and placing a row
            // moves every later group's counter on by one. The order that results is Complete,
            // then InProgress with progress above zero, then InProgress at zero, then Reached.
            int sicplingIndex = 1;
            int completeStartPosition = sicplingIndex;
            int inProgressStartPosition = sicplingIndex;
            int notReachedStartPosition = sicplingIndex;
            int reachedStartPosition = sicplingIndex;

			foreach (var achievementUIController in achievementUiControllers)
			{
				switch(achievementUIController.state)
				{
					case AchievementUIControllerState.Complete:
						achievementUIController.transform.SetSiblingIndex(completeStartPosition);
						completeStartPosition ++;
						inProgressStartPosition ++;
						notReachedStartPosition ++;
                        reachedStartPosition++;
						break;

					case AchievementUIControllerState.InProgress:
						// Example: an InProgress row at 0.5 goes to index 1, and a Complete row
						// after it is inserted at 1, pushing it to 2.
						if(achievementUIController.Progressbar.PercentageLeft > 0)
						{
							achievementUIController.transform.SetSiblingIndex(inProgressStartPosition);
							inProgressStartPosition ++;
							notReachedStartPosition ++;
                            reachedStartPosition++;
						}
						else
						{
							achievementUIController.transform.SetSiblingIndex(notReachedStartPosition);
                            notReachedStartPosition++;
                            reachedStartPosition++;
						}
						break;

                    case AchievementUIControllerState.Reached:
                        achievementUIController.transform.SetSiblingIndex(reachedStartPosition);
                        reachedStartPosition++;
                        break;
				}
			}
        }
	}
}
