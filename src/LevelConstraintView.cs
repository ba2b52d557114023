/*
 * Shows or hides a level label. The parameterless model means hidden with no text, and the string
 * constructor means shown with that level. The view's setter applies both values at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelConstraintViewModel : IConstraintViewModel {
	public bool isDisplayed;
	public string level;
	
	public LevelConstraintViewModel() {
		this.isDisplayed = false;
		this.level = null;
	}

	public LevelConstraintViewModel(string level) {
		this.isDisplayed = true;
		this.level = level;
	}
}

public class LevelConstraintView : MonoBehaviour {

	public Text levelText;

	public LevelConstraintViewModel viewModel { set {
		gameObject.SetActive(value.isDisplayed);
		levelText.text = value.level;
	}}

}
