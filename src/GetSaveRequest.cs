/*
 * Asks for the stored save with a GET_SAVE action that carries no payload; the reply goes to the
 * saves UI.
 */
using proto.game.family_0001;
using package_0001_01 = proto.game.family_0001.PAction;

public class GetSaveRequest : PrinceProtoGameRequest<Packet_0001_01, GetSaveResponse> {
	public void run() {
		base.run(
			new Packet_0001_01(
				package_0001_01.Create(package_0001_01.GET_SAVE, null)));	
	}
}
