/*
 * Drives the counter badge on the friends button from a small model.
 */
using UnityEngine;
using UnityEngine.UI;
using Controllers;

public struct FriendsButtonViewModel
{
	public int counterValue;
	public bool displayCounter;

	/// <summary>
	/// counterValue defaults to 0, so a hide-only model can be built from the flag alone.
	/// </summary>
	public FriendsButtonViewModel(bool displayCounter, int counterValue = 0)
	{
		this.counterValue = counterValue;
		this.displayCounter = displayCounter;
	}
}

public class FriendsButtonView : LoggableBehaviour
{
	public RectTransform counter;
	public Text counterText;
	
	public FriendsButtonViewModel viewModel
	{
		set
		{
			// The badge text is written even when the badge is hidden.
			counter.gameObject.SetActive(value.displayCounter);
			counterText.text = value.counterValue.ToString();
		}
	}
}
