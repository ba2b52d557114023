/*
 * Forwards a click on a friend row to FriendsController along with the row's stored model. The
 * controller decides whether to start a visit.
 */
using UnityEngine;
using Controllers;
using Lazy;

public class FriendsListFriendController : LoggableBehaviour
{
	public FriendsListFriendView view;
	
	private LazyDependency<FriendsController> _friendsController = new LazyDependency<FriendsController>();
	protected FriendsController friendsController{get{return _friendsController.Force;}}

	public void onFriendViewClick()
	{
		friendsController.onFriendViewClick(view.viewModel);
	}
}
