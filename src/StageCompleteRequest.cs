/*
 * Sends the given stage name in a stage-complete packet.
 */
using proto.game.family_0005;

public class StageCompleteRequest : PrinceProtoGameRequest<Packet_0005_03, StageCompleteResponse> {

	public void run(string stage) {
		run(
			new Packet_0005_03(stage)
		);
	}
}
