/// <summary>
/// Does nothing itself; the base-class error and user-event processing still runs.
/// </summary>
public class OrderCooldownSpeedupResponse : PrinceProtoBaseResponse<proto.game.family_0010.Packet_0010_02> {		
	protected override void handlePacket(proto.game.family_0010.Packet_0010_02 packet) {

	}
}
