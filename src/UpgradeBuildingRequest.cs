/*
 * Sends UPGRADE_BUILDING with the upgradable object's model id. The object is kept in a field so
 * createResponse can pass it to the upgrade response.
 */
using proto.game.family_0010;
using package_0010_01 = proto.game.family_0010.packet_0010_01.PAction;

public class UpgradeBuildingRequest : PrinceProtoGameRequest<Packet_0010_01, UpgradeBuildingResponse> {

	private Controllers.IUpgradableObjectController objectToUpgrade;

	protected override UpgradeBuildingResponse createResponse() {
		var response = base.createResponse();
		response.objectToUpgrade = objectToUpgrade;
		return response;
	}

	public void run(Controllers.IUpgradableObjectController objectToUpgrade) {
		// The object is stored first because the response receives it from this field.
		this.objectToUpgrade = objectToUpgrade;

        run(
			new Packet_0010_01(
				package_0010_01.Create(package_0010_01.UPGRADE_BUILDING, objectToUpgrade.Model.Id)));	
	}

}
