using Lazy;
using proto.game.family_0010;
using proto.model;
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
				return 6;
			}
		}

		protected override uint ObjKindVariance {
			get {
				return 2;
			}
		}

		public override PUmEvent getEvent( Packet_0010_02 packet)
		{
			return (packet.res.value as PResPlantSeedbed).rpsb_um_event;
		}

		protected override uint StartProductionVariance {
			get {
				return 7;
			}
		}

		protected override uint SpeedupProductionVariance {
			get {
				return 20;
			}
		}

		protected override uint CollectProductVariance {
			get {
				return 8;
			}
		}

		/// <summary>
		/// For a seedbed the id comes before the crop kind.
		/// </summary>
		protected override System.Object StartProductionValue {
			get {
				return PPlantSeedbed.Create (Model.Id, Model.Producer.Kind);
			}
		}
	}
}
