/*
 * Sends a COMPLETE_CONSTRUCTION_BUILDING action with the rose controller's model id.
 */
using proto.game.family_0010;
using package_0010_01 = proto.game.family_0010.packet_0010_01.PAction;

public class PlantRoseRequest : PrinceProtoGameRequest<Packet_0010_01, PlantRoseResponse> {

	public void run(Controllers.RoseController roseController) {
		run(
			new Packet_0010_01(
				package_0010_01.Create(package_0010_01.COMPLETE_CONSTRUCTION_BUILDING, roseController.Model.Id)));	
	}
}
