/*
 * Gives the packet sent to sell an object; it has no other members.
 */
using proto.game.family_0010;

namespace Controllers
{
	public interface ISellableObjectNetworkHelper
	{
		Packet_0010_01 SellPacket { get; }
	}
}
