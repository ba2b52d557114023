using proto.game.family_0001;
using proto.game.family_0001.packet_0001_02;

public class UploadSaveResponse : PrinceProtoBaseResponse<Packet_0001_02> {		
	protected override void handlePacket(Packet_0001_02 packet) {

	}
}
