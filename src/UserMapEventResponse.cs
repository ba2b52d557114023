/*
 * Runs the regular action-response handling, then sets producerController's Event from the event
 * time that NetworkHelper reads from the packet; producerController must be set first.
 */
using Controllers;
using proto.game.family_0010;
using proto.game.family_0010.packet_0010_02;
using proto.model;
using Cyrifen;
using Utils;

public class UserMapEventResponse : UserActionResponse {
	public IProducerController producerController {private get;set;}
	protected override void handlePacket(Packet_0010_02 packet) {
		base.handlePacket(packet);
        producerController.Event = new ProducerEvent(producerController.NetworkHelper.getEvent(packet).time);
	}
}
