/*
 * Sends the move packet that the object controller's network helper builds; no controller is
 * passed to the response.
 */
using proto.game.family_0010;
using package_0010_01 = proto.game.family_0010.packet_0010_01;

public class MoveObjectRequest : PrinceProtoGameRequest<Packet_0010_01, MoveObjectResponse> {
    public void run(Controllers.IPurchasableObjectController objectController) {
        run(objectController.NetworkHelper.MovePacket);
    }
}
