/*
 * Sends a garbage-decrement action with the thorn controller's model id. The same controller is
 * passed to the response, which emits drops that have no object at it.
 */
using proto.game.family_0010;
using package_0010_01 = proto.game.family_0010.packet_0010_01.PAction;

public class ChopPrinceHouseThornRequest : PrinceProtoGameRequest<Packet_0010_01, ChopPrinceHouseThornResponse> {

    private Controllers.PrinceHouseThornController princeHouseThornController;

    protected override ChopPrinceHouseThornResponse createResponse() {
        var response = base.createResponse();
        response.princeHouseThornController = princeHouseThornController;
        return response;
    }

    public void run(Controllers.PrinceHouseThornController princeHouseThornController) {
        // The controller is stored before sending so createResponse can hand it to the response.
        this.princeHouseThornController = princeHouseThornController;
        run(
            new Packet_0010_01(
                package_0010_01.Create(package_0010_01.DEC_RESOURCE_GARBAGE, princeHouseThornController.Model.Id)));
    }
}
