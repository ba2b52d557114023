/*
 * Accepts the stardust collection reply and ignores its contents.
 */
using Lazy;
using proto.game.family_0010;
using package_0010_02 = proto.game.family_0010.Packet_0010_02_variants;

public class CollectStardustResponse : PrinceProtoBaseResponse<Packet_0010_02> {
    protected override void handlePacket(Packet_0010_02 packet) { }
}
