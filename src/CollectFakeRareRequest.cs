/*
 * Sends a RARE_ITEM_MAP action with the controller model's position, converted to its protocol
 * form.
 */
using proto.game.family_0010;
using package_0010_01 = proto.game.family_0010.packet_0010_01.PAction;

public class CollectFakeRareRequest : PrinceProtoGameRequest<Packet_0010_01, CollectFakeRareResponse> {

    public void run(Controllers.FakeRareController fakeRareController) {
        run(
            new Packet_0010_01(
                package_0010_01.Create(package_0010_01.RARE_ITEM_MAP, fakeRareController.Model.Position.ToPPos)));
    }
}
