/*
 * Displays the level, an experience/max counter and a progress bar, all applied together when
 * viewModel is assigned.
 */
using Controllers;
using UIComponents;
using UnityEngine.UI;

public struct AccountConflictExperienceViewModel {
	public int level;
	public int experience;
	public int maxExperience;
	public float percentage;

	public AccountConflictExperienceViewModel(int level, int experience, int maxExperience, float percentage) {
		this.level = level;
		this.experience = experience;
		this.maxExperience = maxExperience;
		this.percentage = percentage;
	}
}

public class AccountConflictExperienceView : LoggableBehaviour {
	public Text levelText;
	public Text experienceText;
	public StandardProgressbar experienceProgress;

	public AccountConflictExperienceViewModel viewModel {
		set {
			levelText.text = value.level.ToString();
			experienceText.text = string.Format("{0}/{1}", value.experience, value.maxExperience);
			// percentage is the fraction still to earn as computed by AccountConflictController,
			// so 0.5 means half the level remains.
			experienceProgress.PercentageLeft = value.percentage;
		}
	}
}
