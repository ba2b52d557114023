/*
 * Sends the speed-up packet that the producer controller's network helper builds, without passing
 * the controller to the response.
 */
using proto.game.family_0010;
using package_0010_01 = proto.game.family_0010.packet_0010_01;

public class SpeedupProductionRequest : PrinceProtoGameRequest<Packet_0010_01, SpeedupProductionResponse> {

    public void run(Controllers.IProducerController producerController) {
        run(producerController.NetworkHelper.SpeedupProductionPacket);
    }
}
