/*
 * Supplies the seedbed-specific packet pieces to ProducerNetworkHelper. Buying sends NEW_SEEDBED
 * with kind and position, and the production cycle maps to planting, growth speed-up and harvest.
 */
using Lazy;
using proto.game.family_0010;
using proto.model;
using PAction = proto.game.family_0010.packet_0010_01.PAction;
using UnityEngine;

namespace Controllers
{
	public class SeedbedNetworkHelper : ProducerNetworkHelper<Models.SeedbedModel>
	{
		protected override System.Object BuyPacketValue {
			get {
				return PNewSeedbed.Create (Model.Kind, Model.Position.ToPPos);
			}
		}

		protected override uint BuyPacketVariance {
			get {
				return PAction.NEW_SEEDBED;
			}
		}

		protected override uint ObjKindVariance {
			get {
				return PObjKind.O_KSEEDBED;
			}
		}

		public override PUmEvent getEvent( Packet_0010_02 packet)
		{
			// Expects a PResPlantSeedbed response; any other type makes the as-cast null, and the
			// field access then throws.
			return (packet.res.value as PResPlantSeedbed).rpsb_um_event;
		}

		protected override uint StartProductionVariance {
			get {
				return PAction.PLANTED_IN_SEEDBED;
			}
		}

		protected override uint SpeedupProductionVariance {
			get {
				return PAction.GROWN_PLANT_SPEED_UP;
			}
		}

		protected override uint CollectProductVariance {
			get {
				return PAction.HARVEST_SEEDBED;
			}
		}

		protected override System.Object StartProductionValue {
			get {
				// Takes the seedbed id first and the planted kind second.
				return PPlantSeedbed.Create (Model.Id, Model.Producer.Kind);
			}
		}
	}
}
