/*
 * Describes what the friends list should show: a mode, plus optional rows and header.
 */
using System.Collections.Generic;
using UnityEngine;

public enum FriendsListViewMode{Friends, CurrentFriend, MockNetwork}

public struct FriendsListViewModel
{
	public FriendsListViewMode mode;
	public List<FriendsListFriendViewModel> friends;
	public FriendsListHeaderViewModel? header;
	
	/// <summary>
	/// Mode-only model. Its null friends and header tell the view to keep its current rows and
	/// header.
	/// </summary>
	public FriendsListViewModel(FriendsListViewMode mode)
	{
		this.mode = mode;
		this.friends = null;
		this.header = null;
	}

	public FriendsListViewModel(FriendsListViewMode mode, List<FriendsListFriendViewModel> friends, FriendsListHeaderViewModel header)
	{
		this.mode = mode;
		this.friends = friends;
		this.header = header;
	}
}
