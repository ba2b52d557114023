/*
 * Starts production with the packet that the producer's network helper builds. The reply is a user
 * map event response, which createResponse gives the stored producer controller.
 */
using proto.game.family_0010;
using Controllers;

public class StartProductionRequest : PrinceProtoGameRequest<Packet_0010_01, UserMapEventResponse> {

    private IProducerController producerController;

    protected override UserMapEventResponse createResponse() {
        var response = base.createResponse();
        response.producerController = producerController;
        return response;
    }

    public void run(IProducerController producerController) {
        this.producerController = producerController;
        base.run(producerController.NetworkHelper.StartProductionPacket);
    }
}
