/*
 * Handles the collect reply only through the shared user-action logic; the producer controller it
 * receives is not read here.
 */
using proto.game.family_0010;
using package_0010_02 = proto.game.family_0010.Packet_0010_02_variants;
using Controllers;

public class CollectProductResponse : UserActionResponse {

    public IProducerController producerController { private get; set; }

	protected override void handlePacket(Packet_0010_02 packet) {
        base.handlePacket(packet);
    }
}
