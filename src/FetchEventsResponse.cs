using proto.game.family_0000;
using package_0000_01 = proto.game.family_0000.Packet_0000_01_variants;

/// <summary>
/// The reply needs no client-side handling.
/// </summary>
public class FetchEventsResponse : PrinceProtoBaseResponse<Packet_0000_01> {
    protected override void handlePacket(Packet_0000_01 packet) {}
}
