/*
 * Sends DEC_RESOURCE_GARBAGE with the garbage controller's model id. The controller is stored so
 * createResponse can hand it to the response, which emits drops without an object at it.
 */
using proto.game.family_0010;
using package_0010_01 = proto.game.family_0010.packet_0010_01.PAction;

public class GarbageChopRequest : PrinceProtoGameRequest<Packet_0010_01, GarbageChopResponse> {

    private Controllers.GarbageController garbageController;

    protected override GarbageChopResponse createResponse() {
        var response = base.createResponse();
        response.garbageController = garbageController;
        return response;
    }

    public void run(Controllers.GarbageController garbageController) {
        this.garbageController = garbageController;
        run(
            new Packet_0010_01(
            package_0010_01.Create(package_0010_01.DEC_RESOURCE_GARBAGE, garbageController.Model.Id)));
    }
}
