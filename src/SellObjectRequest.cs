/*
 * Sends the sell packet that the object's network helper builds; the response is given no
 * controller.
 */
using proto.game.family_0010;
using package_0010_01 = proto.game.family_0010.packet_0010_01;

public class SellObjectRequest : PrinceProtoGameRequest<Packet_0010_01, SellObjectResponse> {
    public void run(Controllers.ISellableObjectController objectController) {
        run(objectController.NetworkHelper.SellPacket);
    }
}
