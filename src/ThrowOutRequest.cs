/*
 * Sends a SELL_RESERVE action that carries the resource converted to its reserve form by
 * ToPReserve.
 */
using proto.game.family_0010;
using package_0010_01 = proto.game.family_0010.packet_0010_01.PAction;
using Models;

public class ThrowOutRequest : PrinceProtoGameRequest<Packet_0010_01, ThrowOutResponse> {

    public void run(IResource resource) {
        base.run(
            new Packet_0010_01(package_0010_01.Create(package_0010_01.SELL_RESERVE, resource.ToPReserve)));
    }
}
