/*
 * Asks the server to add a resource by sending an ADD_GOODIES action that carries the resource's
 * cost form.
 */
using proto.game.family_0001;
using package_0001_01 = proto.game.family_0001.PAction;
using Models;

public class CheatAddResourceRequest : PrinceProtoGameRequest<Packet_0001_01, CheatAddResourceResponse> {
    public void run(IResource resourceToAdd) {
        base.run(
			new Packet_0001_01(
				package_0001_01.Create(package_0001_01.ADD_GOODIES, resourceToAdd.ToPCost)));
	}
}
