/*
 * Runs the shared user-action handling with a temporary handler that emits drops without an object
 * at the chopped garbage. The handler is removed once handling returns.
 */
using Lazy;
using proto.game.family_0010;
using package_0010_02 = proto.game.family_0010.Packet_0010_02_variants;
using proto.model;
using Controllers;
using Models;

public class GarbageChopResponse : UserActionResponse {

	public GarbageController garbageController { private get; set; }

    protected override void handlePacket(Packet_0010_02 packet) {
        onDropWithoutObject += onDropWithoutObjectHandler;
        base.handlePacket(packet);
        onDropWithoutObject -= onDropWithoutObjectHandler;
    }

    private void onDropWithoutObjectHandler(IResources drop) {
        fallingResourceHeapUIController.emit(garbageController, drop);
    }
}
