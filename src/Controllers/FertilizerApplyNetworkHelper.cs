/*
 * Builds the packet for applying fertilizer at a grid position, implementing the
 * purchasable-helper interface directly instead of through the generic base class.
 */
using proto.game.family_0010;
using proto.game.family_0010.packet_0010_01;
using proto.model;
using PAction = proto.game.family_0010.packet_0010_01.PAction;
using UnityEngine;

namespace Controllers
{
	public class FertilizerApplyNetworkHelper : IPurchasableObjectNetworkHelper
	{
		/// <summary>
		/// Can be set from outside but read only inside this class. BuyPacket reads Kind and
		/// Position from it, so it must be set before the packet is requested.
		/// </summary>
		public Models.IPurchasableObjectModel Model {
			private get;
			set;
		}

		public Packet_0010_01 BuyPacket {
			get {
				uint buyVariance = 36;
				PUseFeritilizer value = PUseFeritilizer.Create (Model.Kind, PUfSpec.Create (PUfSpec.POS, Model.Position.ToPPos));
				return new Packet_0010_01( PAction.Create (buyVariance, value) );
			}
		}

		public Packet_0010_01 MovePacket {
			get {
				throw new System.NotSupportedException ();
			}
		}
	}
}
