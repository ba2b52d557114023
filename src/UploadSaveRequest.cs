/*
 * Uploads a save by sending it whole as the payload of an UPLOAD_SAVE action.
 */
using proto.game.family_0001;
using proto.model;
using package_0001_01 = proto.game.family_0001.PAction;
 
public class UploadSaveRequest : PrinceProtoGameRequest<Packet_0001_01, UploadSaveResponse> {
	public void run(PSaveT save) {
		run(
			new Packet_0001_01(
				package_0001_01.Create(package_0001_01.UPLOAD_SAVE, save))
		);
	}
}
