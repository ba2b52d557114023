/*
 * Handles the reply to chopping the prince house thorn. While the shared user-action handling
 * runs, a handler is attached that emits drops without an object at the thorn controller. User
 * events are handled by a dedicated events response, which passes the object of each
 * PRINCE_HOUSE_REPLACE event to the tutorial controller and skips all other events.
 */
using Lazy;
using Controllers;
using Models;
using proto.game.family_0010;
using package_0010_02 = proto.game.family_0010.Packet_0010_02_variants;
using proto.model;

public class ChopPrinceHouseThornEventsResponse : ProtoAbstractResponse<Packet_0010_00> {

    private LazyDependency<TutorialController> _tutorialController = new LazyDependency<TutorialController>();
    protected TutorialController tutorialController
    {
        get
        {
            return _tutorialController.Force;
        }
    }

    protected override void handlePacket(Packet_0010_00 packet) {
        foreach (PUserEvent evt in packet.value) {
            switch (evt.variance) {
            case PUserEvent.PRINCE_HOUSE_REPLACE:
                    tutorialController.replacePrinceHouseThornWithPrinceHouse(evt.value as PObj);
                break;
            }
        }
    }
}

public class ChopPrinceHouseThornResponse : UserActionResponse {

	public PrinceHouseThornController princeHouseThornController { private get; set; }

	protected override void handlePacket(Packet_0010_02 packet) {
        // The handler stays attached only during base.handlePacket. Removing it afterwards keeps
        // it from piling up or firing outside this call.
        onDropWithoutObject += onDropWithoutObjectHandler;
        base.handlePacket(packet);
        onDropWithoutObject -= onDropWithoutObjectHandler;
    }

    private void onDropWithoutObjectHandler(IResources drop) {
        fallingResourceHeapUIController.emit(princeHouseThornController, drop);
    }

    protected override IProtoResponse createUserEventsResponse() {
        return new ChopPrinceHouseThornEventsResponse();
    }
}
