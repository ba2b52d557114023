/*
 * Sends the collect-product packet the producer controller provides. The controller is kept in a
 * field so createResponse can attach it to the response.
 */
using proto.game.family_0010;

public class CollectProductRequest : PrinceProtoGameRequest<Packet_0010_01, CollectProductResponse> {

    private Controllers.IProducerController producerController;

    protected override CollectProductResponse createResponse() {
        var response = base.createResponse();
        response.producerController = producerController;
        return response;
    }

    public void run(Controllers.IProducerController producerController) {
        this.producerController = producerController;
        base.run(producerController.NetworkHelper.CollectProductPacket);
    }
}
