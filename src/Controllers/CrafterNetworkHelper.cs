/*
 * Maps crafting onto ProducerNetworkHelper for a building that already exists. It cannot be
 * bought, so both buy members throw NotSupportedException. Start, speed-up and result collection
 * use the craft actions.
 */
using Lazy;
using proto.game.family_0010;
using proto.model;
using PAction = proto.game.family_0010.packet_0010_01.PAction;
using UnityEngine;

namespace Controllers
{
	public class CrafterNetworkHelper : ProducerNetworkHelper<Models.BuildingModel>
	{

		protected override uint StartProductionVariance {
			get {
				return PAction.CRAFT;
			}
		}

		protected override uint SpeedupProductionVariance {
			get {
				return PAction.CRAFT_SPEED_UP;
			}
		}

		protected override uint CollectProductVariance {
			get {
				return PAction.CRAFT_TAKE_RESULT;
			}
		}

		public override PUmEvent getEvent (Packet_0010_02 packet)
		{
			return (packet.res.value as PResCraft).rc_um_event;

		}

		/// <summary>
		/// BuyPacket reads this property and BuyPacketVariance, so asking this helper for a buy
		/// packet always throws.
		/// </summary>
		protected override object BuyPacketValue {
			get {
				throw new System.NotSupportedException ();
			}
		}

		protected override uint ObjKindVariance {
			get {
				return PObjKind.O_KBUILDING;
			}
		}

		protected override uint BuyPacketVariance {
			get {
				throw new System.NotSupportedException ();
			}
		}

		protected override object StartProductionValue {
			get {
				// Sends the producer's kind first and the building id second; the seedbed helper
				// passes its pair in the opposite order.
				return PCraft.Create (Model.Producer.Kind, Model.Id);
			}
		}
	}
}
