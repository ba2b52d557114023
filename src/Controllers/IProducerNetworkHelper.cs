/*
 * Packets for starting, speeding up and collecting production, and reading the event out of a
 * reply packet.
 */
using proto.game.family_0010;
using proto.model;

namespace Controllers
{
	public interface IProducerNetworkHelper : IPurchasableObjectNetworkHelper
	{
		PUmEvent getEvent(Packet_0010_02 packet);

		Packet_0010_01 StartProductionPacket { get; }

		Packet_0010_01 SpeedupProductionPacket { get; }

		Packet_0010_01 CollectProductPacket { get; }
	}
}
