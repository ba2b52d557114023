/*
 * Hands the save in the reply to the saves UI controller. The value is cast with as, so a payload
 * of any other type arrives as null.
 */
using proto.game.family_0001;
using UIControllers;
using Lazy;

public class GetSaveResponse : PrinceProtoBaseResponse<Packet_0001_02> {

    private LazyDependency<SavesUIController> _savesUIController = new LazyDependency<SavesUIController>();
    protected SavesUIController savesUIController
    {
        get
        {
            return _savesUIController.Force;
        }
    }

    protected override void handlePacket(Packet_0001_02 packet) {
        savesUIController.handleSaveResponse(packet.value.value as proto.model.PSaveT);
	}
}
