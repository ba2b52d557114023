/*
 * Displays one friend row (action counter, level and avatar). It keeps the model it was given, so
 * rows can be found by uid and clicks can pass that model on.
 */
using UnityEngine;
using UnityEngine.UI;
using Controllers;

public struct FriendsListFriendViewModel
{
	public string uid;
	public bool displayActionsCounter;
	public int actionsCounter;
	public int level;
	public string avatarUrl;

	public FriendsListFriendViewModel(string uid, bool displayActionsCounter, int actionsCounter, int level, string avatarUrl)
	{
		this.uid = uid;
		this.displayActionsCounter = displayActionsCounter;
		this.actionsCounter = actionsCounter;
		this.level = level;
		this.avatarUrl = avatarUrl;
	}
}

public class FriendsListFriendView : LoggableBehaviour
{
	private FriendsListFriendViewModel _viewModel;
	private string lastAvatarUrl;
	public RectTransform actionsCounter;
	public Text actionsCounterText;
	public Text levelText;
	public AvatarImage avatarImage;
	
	/// <summary>
	/// The model is stored before anything is drawn. The counter text is written even when its
	/// container is hidden.
	/// </summary>
	public FriendsListFriendViewModel viewModel
	{
		get
		{
			return _viewModel;
		}
		set
		{
			_viewModel = value;
			actionsCounter.gameObject.SetActive(value.displayActionsCounter);
			actionsCounterText.text = value.actionsCounter.ToString();
			levelText.text = value.level.ToString();
			avatarImage.url = value.avatarUrl;
		}
	}

	/// <summary>
	/// Stops any coroutines started on this behaviour when the row is disabled.
	/// </summary>
	void OnDisable()
	{
		StopAllCoroutines();
	}
}
