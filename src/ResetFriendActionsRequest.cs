/*
 * Sends a RESET_FRIEND_ACTIONS action with no payload; ResetFriendActionsResponse receives the
 * reply.
 */
using proto.game.family_0001;
using package_0001_01 = proto.game.family_0001.PAction;

public class ResetFriendActionsRequest : PrinceProtoGameRequest<Packet_0001_01, ResetFriendActionsResponse> {

    public void run() {
        run(
            new Packet_0001_01(
                package_0001_01.Create(package_0001_01.RESET_FRIEND_ACTIONS, null)));
    }
}
