/*
 * Sends UNLOCK_EXPANSION keyed by the location model's Index, not by an id.
 */
using proto.game.family_0010;
using package_0010_01 = proto.game.family_0010.packet_0010_01.PAction;

public class LocationUnlockRequest : PrinceProtoGameRequest<Packet_0010_01, LocationUnlockResponse> {

	public void run(Controllers.LocationController locationController) {
		run(
			new Packet_0010_01(
				package_0010_01.Create(package_0010_01.UNLOCK_EXPANSION, locationController.Model.Index)));	
	}
}
