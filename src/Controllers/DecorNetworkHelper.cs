/*
 * Builds buy, move and sell packets for decor objects, which have no production cycle. It derives
 * straight from the purchasable helper and adds a sell packet that carries only the decor's id, so
 * selling needs nothing but Model.Id.
 */
using proto.game.family_0010;
using proto.game.family_0010.packet_0010_01;
using proto.model;
using PAction = proto.game.family_0010.packet_0010_01.PAction;
using UnityEngine;
using Models;

namespace Controllers
{
	public class DecorNetworkHelper : PurchasableObjectNetworkHelper<DecorModel>, ISellableObjectNetworkHelper
	{
		protected override System.Object BuyPacketValue {
			get {
				return PNewDecor.Create (Model.Kind, Model.Position.ToPPos);
			}
		}

		protected override uint BuyPacketVariance {
			get {
				return PAction.NEW_DECOR;
			}
		}

		protected override uint ObjKindVariance {
			get {
				return PObjKind.O_KDECOR;
			}
		}

		public Packet_0010_01 SellPacket {
			get {
				return new Packet_0010_01( PAction.Create (PAction.SELL_DECOR, Model.Id) );
			}
		}

	}
}
