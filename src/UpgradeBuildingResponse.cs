/*
 * Applies an upgrade result. objectToUpgrade must be set before handling; its model is
 * reinitialized from the returned PObj before approval is signalled.
 */
using proto.game.family_0010;
using proto.game.family_0010.packet_0010_02;
using proto.model;
using Controllers;
using Models;


public class UpgradeBuildingResponse : PrinceProtoBaseResponse<Packet_0010_02> {

	public IUpgradableObjectController objectToUpgrade { private get; set; }

	protected override void handlePacket(Packet_0010_02 packet) {
		objectToUpgrade.Model.initialize(packet.res.value as PObj);
		objectToUpgrade.updrageApproved();
    }
}
