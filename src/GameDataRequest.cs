/*
 * Requests game data and asks for the directory as well unless needDirectory is false.
 */
using proto.game.family_0005;

public class GameDataRequest : PrinceProtoGameRequest<Packet_0005_01, GameDataResponse> {

    public void run(bool needDirectory = true) {
        run(
            new Packet_0005_01(needDirectory));
    }
}
