/*
 * Receives the reply to an add-resource action and ignores what it contains.
 */
using proto.game.family_0001;

public class CheatAddResourceResponse : PrinceProtoBaseResponse<Packet_0001_02> {
    protected override void handlePacket(Packet_0001_02 packet) {
    }
}
