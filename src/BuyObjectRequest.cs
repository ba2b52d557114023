/*
 * Sends the buy packet that the object controller's network helper builds, and keeps that
 * controller so the response can initialize it from the reply.
 */
using proto.game.family_0010;

public class BuyObjectRequest : PrinceProtoGameRequest<Packet_0010_01, BuyObjectResponse> {

    private Controllers.IPurchasableObjectController objectController;

    protected override BuyObjectResponse createResponse() {
        var response = base.createResponse();
        response.objectController = objectController;
        return response;
    }

    public void run(Controllers.IPurchasableObjectController objectController) {
        // The controller is stored in a field so createResponse can copy it into the response.
        this.objectController = objectController;
        base.run(objectController.NetworkHelper.BuyPacket);
    }
}
