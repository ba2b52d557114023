/*
 * Sends a RESET_USER action with no payload; the reply then reloads the game data.
 */
using proto.game.family_0001;
using package_0001_01 = proto.game.family_0001.PAction;

public class CheatResetRequest : PrinceProtoGameRequest<Packet_0001_01, CheatResetResponse> {

    public void run() {
        base.run(
			new Packet_0001_01(
				package_0001_01.Create(package_0001_01.RESET_USER, null)));
	}
}
