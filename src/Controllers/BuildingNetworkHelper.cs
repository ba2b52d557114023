/*
 * Supplies the building-specific packet pieces to ProducerNetworkHelper, where the production
 * cycle is the construction itself. Buying sends NEW_BUILDING with kind and position, and
 * construction is then started, sped up and completed through the matching actions.
 */
using Lazy;
using proto.game.family_0010;
using proto.model;
using PAction = proto.game.family_0010.packet_0010_01.PAction;
using UnityEngine;

namespace Controllers
{
	public class BuildingNetworkHelper : ProducerNetworkHelper<Models.BuildingModel>
	{
		protected override System.Object BuyPacketValue {
			get {
				return PNewBuilding.Create (Model.Kind, Model.Position.ToPPos);
			}
		}

		protected override uint BuyPacketVariance {
			get {
				return PAction.NEW_BUILDING;
			}
		}

		protected override uint ObjKindVariance {
			get {
				return PObjKind.O_KBUILDING;
			}
		}

		public override PUmEvent getEvent( Packet_0010_02 packet)
		{
			// Reads the event from a construction response; a response of another type leaves the
			// as-cast null, and the field access then throws.
			return (packet.res.value as PResConstructionBuilding).rcb_um_event;
		}

		protected override uint StartProductionVariance {
			get {
				return PAction.CONSTRUCTION_BUILDING;
			}
		}

		protected override uint SpeedupProductionVariance {
			get {
				return PAction.SPEED_UP_CONSTRUCTION_BUILDING;
			}
		}

		protected override uint CollectProductVariance {
			get {
				return PAction.COMPLETE_CONSTRUCTION_BUILDING;
			}
		}
	}
}
