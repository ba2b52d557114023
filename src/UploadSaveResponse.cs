/*
 * Does nothing with the packet beyond the base error and user-event handling.
 */
using proto.game.family_0001;

public class UploadSaveResponse : PrinceProtoBaseResponse<Packet_0001_02> {		
	protected override void handlePacket(Packet_0001_02 packet) {

	}
}
