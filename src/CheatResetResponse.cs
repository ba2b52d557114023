/*
 * After a user-reset reply, reloads the game data through the lazily resolved game data
 * controller, passing true; the packet contents are not read.
 */
using proto.game.family_0001;
using Controllers;
using Lazy;

public class CheatResetResponse : PrinceProtoBaseResponse<Packet_0001_02> {

    private LazyDependency<GameDataController> _gameDataController = new LazyDependency<GameDataController>();
    protected GameDataController gameDataController
    {
        get
        {
            return _gameDataController.Force;
        }
    }

    protected override void handlePacket(Packet_0001_02 packet) {        
        gameDataController.loadGameData(true);
    }
}
