/*
 * Passes a game data reply's user, map, dictionary and server time to the game data controller's
 * handler; the controller is resolved lazily on first use.
 */
using UnityEngine;
using Lazy;
using proto.game.family_0005;

public class GameDataResponse : PrinceProtoBaseResponse<Packet_0005_02> {

    private LazyDependency<Controllers.GameDataController> _gameDataController = new LazyDependency<Controllers.GameDataController>();
    protected Controllers.GameDataController gameDataController
    {
        get
        {
            return _gameDataController.Force;
        }
    }

    protected override void handlePacket(Packet_0005_02 packet) {
        gameDataController.gameDataHandler(
            packet.me, 
            packet.map, 
            packet.dict, 
            packet.server_time
        );
    }

}
