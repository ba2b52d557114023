/*
 * Keeps an in-memory friends list and tracks how many friend actions and visits the player has
 * left. requestFriends either asks the active social network for app friends and then sends their
 * prefixed ids to the game server, or, when no social service exists at all, asks the server
 * directly. The server reply filters and fills in the cached list, adds a "big friend" entry,
 * sorts by level, reapplies recorded actions and raises OnGotFriends. A per-uid action tally
 * drives each friend's actionsRest and the visit count. visitableCache is a filtered view of cache
 * and is dropped whenever cache or action counts change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using proto;
using proto.model;
using proto.game.family_0005;
using proto.game.family_0050;

using IoC;

using Controllers;
using Models;

public class FriendsProtoRepository : IFriendsRepository {
    /// <summary>
    /// Null means friends must be fetched again. requestFriends sets it to an empty list before a
    /// fetch, so callers see an empty list while a request is in flight.
    /// </summary>
    private List<Friend> cache;
	/// <summary>
	/// Derived from cache by isVisitableFriend. Null means it is rebuilt on the next
	/// getVisitableFriends call.
	/// </summary>
	private List<Friend> visitableCache;
	private ISocialNetworkService activeSocialService;
	private List<KeyValuePair<string, int>> pendingActions;
	/// <summary>
	/// Number of actions done per friend uid. refreshActions or resetActions must create it before
	/// applyFriendAction runs, because applyFriendAction uses it without a null check.
	/// </summary>
	private Dictionary<string, int> summaryActions;
	/// <summary>
	/// Raw limit from the setter. The visitsLimit getter caps it by the number of friends.
	/// </summary>
	private int _visitsLimit;
    private Lazy.LazyDependency<ISocialNetworksManager> _socialNetworksManager = new Lazy.LazyDependency<ISocialNetworksManager>(false);
    private Lazy.LazyDependency<AuthorizationController> _authorizationController = new Lazy.LazyDependency<AuthorizationController>(false);

    public event FriendsRepositoryOnGotFriends OnGotFriends;

    protected ISocialNetworksManager socialNetworksManager { get { return _socialNetworksManager.Force; } }
    protected AuthorizationController authorizationController { get { return _authorizationController.Force; } }

    /// <summary>
    /// Clearing cache makes the next requestFriends fetch again. Resetting visitsCount keeps it
    /// from counting friends that are no longer cached.
    /// </summary>
    public void invalidateCache() {
		cache = null;
		visitsCount = 0;
		invalidateVisitableCache();
	}
	
	/// <summary>
	/// Handlers receive the cache list itself, not a copy.
	/// </summary>
	private void fireOnGotFriends() {
		if (OnGotFriends != null) {
			OnGotFriends(cache);
		}
	}
	
	/// <summary>
	/// Matches on uid. Social friends have a null uid until the server reply fills it in, so they
	/// cannot be found before then.
	/// </summary>
	public Friend getFriend(string uid) {
		return cache == null ? null : cache.Find(delegate(Friend testedFriend) { return testedFriend.uid == uid; });
	}
	
	public List<Friend> getFriends() {
		return cache;
	}
	
	/// <summary>
	/// With a cache present, this only re-raises OnGotFriends synchronously. Otherwise the result
	/// arrives later through socialService_OnFriendsReceived or FriendsResponse.
	/// </summary>
	public void requestFriends() {
		if (cache == null) {
			cache = new List<Friend>();
			
			// Only when both the remembered service and the manager's current service are null,
			// the server is asked without a uid list.
			if (activeSocialService == null && socialNetworksManager.activeSocialNetworkService == null) {
				new FriendsRequest(this).run();
				return;
			}
			
			// The handlers are removed and then added again (-= before +=), so repeated calls
			// never attach the same handler twice.
			if (activeSocialService != null && activeSocialService == socialNetworksManager.activeSocialNetworkService) {
				activeSocialService.OnFriendsReceived -= socialService_OnFriendsReceived;
				activeSocialService.OnLogout -= socialService_OnLogout;
			}
			activeSocialService = socialNetworksManager.activeSocialNetworkService;
			if (activeSocialService != null) {
				activeSocialService.OnFriendsReceived -= socialService_OnFriendsReceived;
				activeSocialService.OnFriendsReceived += socialService_OnFriendsReceived;
				activeSocialService.OnLogout -= socialService_OnLogout;
				activeSocialService.OnLogout += socialService_OnLogout;
				// Friends come back through the OnFriendsReceived handler, which converts them and
				// then queries the server.
				activeSocialService.getAppFriends();
			}
		} else {
			fireOnGotFriends();
		}
	}
	
	private void invalidateVisitableCache() {
		visitableCache = null;
	}

    /// <summary>
    /// Example with actionsLimit 3, visitsLimit 2 and visitsCount 2: a friend at actionsRest 3 is
    /// not visitable, because a new visit would pass the limit. A friend at 1 is visitable, since
    /// they are already visited. A friend at 0 never is.
    /// </summary>
    public bool isVisitableFriend(Friend friend) {
        bool isVisitLimitNotExceed = visitsCount < visitsLimit;
        bool friendActionsRestExists = friend.actionsRest > 0;
        bool isNotFirstActionWithFriend = friend.actionsRest < actionsLimit;
        return friendActionsRestExists && (isVisitLimitNotExceed || isNotFirstActionWithFriend);
    }

    /// <summary>
    /// Returns null while cache is null.
    /// </summary>
    public List<Friend> getVisitableFriends() {
        if (cache != null && visitableCache == null) {
            visitableCache = cache.FindAll(friend => isVisitableFriend(friend));
        }
        return visitableCache;
    }
    
    /// <summary>
    /// The first argument (uid) is null and level and quest are 0 until FriendsResponse fills them
    /// in. actionsRest starts at the full limit.
    /// </summary>
    private Friend socialFriendToFriend(ISocialNetworkFriend source) {
        return new Friend(null, source.uid, source.prefixedUid, source.lastName, source.firstName, source.avatar, 0, 0, actionsLimit, false);
    }
    
    private void socialService_OnLogout() {
        invalidateCache();
    }
    
    /// <summary>
    /// If the user is not authorized, cache keeps the unfiltered social friends and OnGotFriends is
    /// not raised.
    /// </summary>
    private void socialService_OnFriendsReceived(List<ISocialNetworkFriend> friends) {
        cache = friends.ConvertAll<Friend>(socialFriend => socialFriendToFriend(socialFriend));
        invalidateVisitableCache();
        if (authorizationController.isAuthorized()) {
            new FriendsRequest(this).run(friends.ConvertAll(socialFriend => socialFriend.prefixedUid));
        } else {
        }
    }
    
    /// <summary>
    /// Every friend's actionsRest is reset to full, then each tally is subtracted. Example: with
    /// actionsLimit 3 and summaryActions {"a": 2}, friend "a" gets 1, everyone else gets 3, and
    /// visitsCount becomes 1. Tallies for uids not in cache are ignored. Requires a non-null cache.
    /// </summary>
    private void applyPendingActions() {
        foreach (Friend friend in cache) {
            friend.actionsRest = actionsLimit;
        }
        if (summaryActions != null) {
            foreach (KeyValuePair<string, int> action in summaryActions) {
                Friend friend = cache.Find(testedFriend => testedFriend.uid == action.Key);
                if (friend != null) {
                    friend.actionsRest = actionsLimit - action.Value;
                }
            }
        }
        // A friend counts as visited once they have used at least one action.
        List<Friend> activeFriends = cache.FindAll(friend => friend.actionsRest < actionsLimit);
		visitsCount = activeFriends.Count;
		invalidateVisitableCache();
    }
	
	public void resetActions() {
		refreshActions(new List<KeyValuePair<string, int>>());
	}
	
	/// <summary>
	/// Copies the pairs into a dictionary. A duplicate uid makes Dictionary.Add throw. When cache
	/// is null, the tallies are applied later by FriendsResponse.
	/// </summary>
	public void refreshActions(List<KeyValuePair<string, int>> actions) {
		pendingActions = actions;
        summaryActions = new Dictionary<string, int>();
        foreach (KeyValuePair<string, int> action in pendingActions) {
            summaryActions.Add(action.Key, action.Value);
        }
        if (cache != null) {
            applyPendingActions();
        }
	}
	
	/// <summary>
	/// The first action on a fully rested friend counts as a new visit. Then the friend's
	/// actionsRest drops by one, the uid's tally grows, and the action is sent to the server.
	/// </summary>
	public void applyFriendAction(FriendAction friendAction) {
		if (friendAction.friend.actionsRest == actionsLimit) {
			visitsCount++;
		}
		friendAction.friend.actionsRest--;
        string friendUid = friendAction.friend.uid;
        if (summaryActions.ContainsKey(friendUid)) {
            summaryActions[friendUid]++;
        } else {
            summaryActions.Add(friendUid, 1);
        }
        invalidateVisitableCache();
        new FriendActionRequest().run(friendAction);
	}
	
	public int friendsNumber { get { return cache == null ? 0 : cache.Count; } }
	
	public int visitsCount { get; private set; }
	/// <summary>
	/// Example: a raw limit of 5 with 3 cached friends gives 3. After a server reply, the count
	/// includes the big friend.
	/// </summary>
	public int visitsLimit {
		get {
			return Mathf.Min(friendsNumber, _visitsLimit);
		}
		set {
			_visitsLimit = value;
		}
	}
	
	public int actionsLimit { get; set; }
	
	/// <summary>
	/// Server request for friend data. createResponse hands the repository to the response so the
	/// reply can update cache.
	/// </summary>
	private class FriendsRequest : PrinceProtoGameRequest<Packet_0005_04, FriendsResponse> {
        private FriendsProtoRepository friendsRepository;
        public FriendsRequest(FriendsProtoRepository friendsRepository) {
            this.friendsRepository = friendsRepository;
        }
        protected override FriendsResponse createResponse() {
            FriendsResponse response = base.createResponse();
	        response.friendsRepository = friendsRepository;
            return response;
        }
        /// <summary>
        /// uids is null on the path where no social service exists.
        /// </summary>
        public void run(List<string> uids = null) {
            run(new Packet_0005_04(uids));
        }
    }

    private class FriendsResponse : PrinceProtoBaseResponse<Packet_0005_05> {
        public FriendsProtoRepository friendsRepository;
        private Lazy.LazyDependency<LocalizationController> _localizationController = new Lazy.LazyDependency<LocalizationController>(false);
        protected LocalizationController localizationController { get { return _localizationController.Force; } }
        /// <summary>
        /// Drops cached friends whose socialPrefixedId has no entry in the reply, and copies the
        /// server id and level into the rest. The index only advances when an entry is kept, so
        /// RemoveAt does not skip the next friend.
        /// </summary>
        protected override void handlePacket(Packet_0005_05 packet) {
            for (int i = 0; i < friendsRepository.cache.Count; ) {
                Friend friend = friendsRepository.cache[i];
                var friendInfo = packet.friends_info.Find(testedFriendInfo => testedFriendInfo.fr_social_id == friend.socialPrefixedId);
                if (friendInfo == null) {
                    friendsRepository.cache.RemoveAt(i);
                } else {
                    ++i;
                    friend.uid = friendInfo.fr_id;
                    friend.level = friendInfo.fr_level;
                }
            }
            var big_friend = packet.big_friend;
            var bigFriendName = localizationController["big_friend"];

            // Adds the server-provided big friend with a localized name and full actionsRest,
            // flagged so the gifts recipient list can exclude it.
            Friend newFriend = new Friend(
                big_friend.id, // uid
                null, // socialUid
                null, // socialPrefixedUid
                bigFriendName, // lastName
                null, // firstName
                big_friend.avatar, // avatarUrl
                big_friend.level, // level
                (int)big_friend.quest_global_id, // questId
                friendsRepository.actionsLimit, // actionsRest
                true); // isBigFriend

            friendsRepository.cache.Insert(0, newFriend);
            // Sorts by descending level after the insert, so the big friend's final position
            // depends on its level.
            friendsRepository.cache.Sort((friendA, friendB) => -System.Collections.Generic.Comparer<int>.Default.Compare(friendA.level, friendB.level));
            friendsRepository.applyPendingActions();
            friendsRepository.fireOnGotFriends();
        }
    }

    /// <summary>
    /// Sends one friend action for the friend's uid and object. Subjects missing from the switch
    /// are sent as 0.
    /// </summary>
    private class FriendActionRequest : PrinceProtoGameRequest<Packet_0050_03, FriendActionResponse> {
        private int objectId;
        protected override FriendActionResponse createResponse() {
            FriendActionResponse response = base.createResponse();
            response.objectId = objectId;
            return response;
        }
        public void run(FriendAction friendAction) {
            // Kept so the response can locate the world object that receives the reward.
            objectId = friendAction.objectId;
            uint subject = 0;
            switch (friendAction.subject) {
                case FriendActionSubject.CollectAnimalProduct: subject = PFriendAction.FR_EATING_REWARD_ANIMAL; break;
                case FriendActionSubject.CollectBuidingReward: subject = PFriendAction.FR_COMPLETE_CONSTRUCTION_BUILDING; break;
                case FriendActionSubject.CollectCraftProduct: subject = PFriendAction.FR_CRAFT_TAKE_RESULT; break;
                case FriendActionSubject.ChopGarbage: subject = PFriendAction.FR_DEC_RESOURCE_GARBAGE; break;
                case FriendActionSubject.HarvestSeedbed: subject = PFriendAction.FR_HARVEST_SEEDBED; break;
                default: break;
            }
            run(new Packet_0050_03(friendAction.friend.uid, PFriendAction.Create(subject, friendAction.objectId)));
        }
    }

    private class FriendActionResponse : PrinceProtoBaseResponse<Packet_0050_04> {
        public int objectId;
        private Lazy.LazyDependency<ResourceHeapsController> _resourceHeapsController = new Lazy.LazyDependency<ResourceHeapsController>(false);
        private Lazy.LazyDependency<WorldController> _worldController = new Lazy.LazyDependency<WorldController>(false);
        protected ResourceHeapsController resourceHeapsController { get { return _resourceHeapsController.Force; } }
        protected WorldController worldController { get { return _worldController.Force; } }
        /// <summary>
        /// Finds the world object by the stored objectId and emits the packet's goodies, converted
        /// to resources, from it.
        /// </summary>
        protected override void handlePacket(Packet_0050_04 packet) {
            resourceHeapsController.emit(worldController.findObject<IAbstractObjectController>(objectId), ResourcesFactory.ResourcesOfPCost(packet.goodies));
        }
    }
}
