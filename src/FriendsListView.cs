/*
 * Shows the friends list panel: an Animator state per mode, pooled friend rows under a container,
 * and a header. display activates the panel before applying the model. hide returns the rows to
 * the pool and deactivates the panel, and Start hides the list at launch.
 */
using UnityEngine;
using UnityEngine.UI;

using UIControllers;
using Controllers;
using IoC;


public class FriendsListView : LoggableBehaviour {
	Animator animator;

	public FriendsListFriendView friendViewPrototype;
	public FriendsListHeaderView headerView;
	public RectTransform friendViewsContainer;

	/// <summary>
	/// Animator trigger hashes, one per list mode.
	/// </summary>
	static int HomeParam = Animator.StringToHash("Home");
	static int FriendParam = Animator.StringToHash("Friend");
	static int DisconnectedParam = Animator.StringToHash("Disconnected");

	private GameObjectsPool<FriendsListFriendView> friendViewPool;

	protected override void Awake() {
		base .Awake();
		animator = GetComponent<Animator>();
		friendViewPool = new GameObjectsPool<FriendsListFriendView>(friendViewPrototype);
	}

	protected override void Start() {
		base.Start();
		hide();
	}

	private void cleanupFriendViews() {
		foreach (var friendView in GetComponentsInChildren<FriendsListFriendView>()) {
			friendViewPool.Release(friendView);
		}
	}

	public void display(FriendsListViewModel viewModel) {
		gameObject.SetActive(true);
		this.viewModel = viewModel;
	}

	/// <summary>
	/// Linear search over the active rows by uid. Returns null when none matches.
	/// </summary>
	public FriendsListFriendView findFriendView(string uid) {
		foreach (var friendView in GetComponentsInChildren<FriendsListFriendView>()) {
			if (friendView.viewModel.uid == uid) return friendView;
		}
		return null;
	}

	/// <summary>
	/// Rows are released before the panel is deactivated, because once it is inactive
	/// GetComponentsInChildren would find none of them.
	/// </summary>
	public void hide() {
		cleanupFriendViews();
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Reflects only this object's own active flag, not that of its parents.
	/// </summary>
	public bool isDisplayed {
		get {
			return gameObject.activeSelf;
		}
	}

	/// <summary>
	/// Write-only. The trigger is set for the mode. Rows are rebuilt only when friends is non-null,
	/// ordered by sibling index. The header is set only when present, and layout is marked for
	/// rebuild only while the panel is displayed.
	/// </summary>
	public FriendsListViewModel viewModel {
		set {
			switch(value.mode) {
			case FriendsListViewMode.MockNetwork:
				animator.SetTrigger(DisconnectedParam);
				break;

			case FriendsListViewMode.Friends:
				animator.SetTrigger(HomeParam);
				break;

			case FriendsListViewMode.CurrentFriend:
				animator.SetTrigger(FriendParam);
				break;

			}

			if (value.friends != null) {
				cleanupFriendViews();
				for (int i = 0; i < value.friends.Count; i++) {
					var friendView = friendViewPool.Get();
					friendView.transform.SetParent(friendViewsContainer, false);
					friendView.transform.SetSiblingIndex(i);
					friendView.viewModel = value.friends [i];
				}
			}

			if (value.header.HasValue) {
				headerView.viewModel = value.header.Value;
			}

			if (isDisplayed) {
				refreshLayout();
			}
		}
	}

	private void refreshLayout() {
		LayoutRebuilder.MarkLayoutForRebuild(friendViewsContainer);
	}
}
