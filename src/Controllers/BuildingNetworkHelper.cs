using Lazy;
using proto.game.family_0010;
using proto.model;
using UnityEngine;

namespace Controllers
{
	/// <summary>
	/// Protocol variant numbers for plain buildings. The values must agree with the server.
	/// </summary>
	public class BuildingNetworkHelper : ProducerNetworkHelper<Models.BuildingModel>
	{
		protected override System.Object BuyPacketValue {
			get {
				return PNewBuilding.Create (Model.Kind, Model.Position.ToPPos);
			}
		}

		protected override uint BuyPacketVariance {
			get {
				return 0;
			}
		}

		protected override uint ObjKindVariance {
			get {
				return 0;
			}
		}

		public override PUmEvent getEvent( Packet_0010_02 packet)
		{
			// Only a construction result is expected here. Any other result type gives null after
			// the cast.
			return (packet.res.value as PResConstructionBuilding).rcb_um_event;
		}

		protected override uint StartProductionVariance {
			get {
				return 1;
			}
		}

		protected override uint SpeedupProductionVariance {
			get {
				return 12;
			}
		}

		protected override uint CollectProductVariance {
			get {
				return 2;
			}
		}
	}
}
