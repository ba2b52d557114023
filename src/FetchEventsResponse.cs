/*
 * Accepts the events reply packet and takes no action on it.
 */
using proto.game.family_0000;

public class FetchEventsResponse : PrinceProtoBaseResponse<Packet_0000_01> {
    protected override void handlePacket(Packet_0000_01 packet) {}
}
