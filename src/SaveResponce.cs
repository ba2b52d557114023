/*
 * Passes a returned save to the saves UI. Only payload variance 4 is forwarded, cast with as to
 * PSaveT, so a payload of another type arrives as null; every other variance is ignored.
 */
using UnityEngine;
using proto.game.family_0001;
using proto.game.family_0010;
using proto.game.family_0010.packet_0010_02;
using proto.model;
using System;

public class SaveResponce : PrinceProtoBaseResponse<Packet_0001_02> {

	private Lazy.LazyDependency<UIControllers.SavesUIController> _savesUIController = new Lazy.LazyDependency<UIControllers.SavesUIController>();

	protected UIControllers.SavesUIController savesUIController {get {return _savesUIController.Force;}}

	protected override void handlePacket(Packet_0001_02 packet) {


	switch (packet.value.variance) {
			case 4:
				savesUIController.handleSaveResponse(packet.value.value as proto.model.PSaveT);
				break;
			default:
				break;
			}

	}

}
