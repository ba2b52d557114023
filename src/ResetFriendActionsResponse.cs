/*
 * Ignores the packet contents. On handling, it first invalidates the friends repository cache and
 * then resets friend actions through the friends controller.
 */
using proto;
using proto.game.family_0001;

public class ResetFriendActionsResponse : PrinceProtoBaseResponse<Packet_0001_02> {

	private Lazy.LazyDependency<IFriendsRepository> _friendsRepository = new Lazy.LazyDependency<IFriendsRepository>();
	private Lazy.LazyDependency<FriendsController> _friendsController = new Lazy.LazyDependency<FriendsController>();

	protected IFriendsRepository friendsRepository {get {return _friendsRepository.Force;}}
	protected FriendsController friendsController {get {return _friendsController.Force;}}

	protected override void handlePacket(Packet_0001_02 packet) {
		friendsRepository.invalidateCache();
		friendsController.resetFriendsActions();
	}

}
