/*
 * Writes the already-formatted visits text, such as "2/5", into the friends list header.
 */
using UnityEngine;
using Controllers;
using UnityEngine.UI;
using Utils;

public struct FriendsListHeaderViewModel
{
	public string visitsCount;

	public FriendsListHeaderViewModel(string visitsCount)
	{
		this.visitsCount = visitsCount;
	}
}

public class FriendsListHeaderView : LoggableBehaviour
{
	public Text visitsCountText;

	public FriendsListHeaderViewModel viewModel
	{
		set
		{
			visitsCountText.text = value.visitsCount;
		}
	}
}
