using Lazy;
using proto.game.family_0010;
using proto.model;
using UnityEngine;

namespace Controllers
{
	/// <summary>
	/// Maps animal actions to protocol variant numbers. The numbers must match the server's action
	/// enumeration.
	/// </summary>
	public class AnimalNetworkHelper : ProducerNetworkHelper<Models.AnimalModel>
	{
		protected override System.Object BuyPacketValue {
			get {
				return PNewAnimal.Create (Model.Kind, Model.Position.ToPPos);
			}
		}

		protected override uint BuyPacketVariance {
			get {
				return 3;
			}
		}

		protected override uint ObjKindVariance {
			get {
				return 1;
			}
		}

		/// <summary>
		/// Default flow way for PResFeedAnimal dirty hack
		/// </summary>
		/// <returns>The event.</returns>
		/// <param name="packet">Packet.</param>
		public override PUmEvent getEvent( Packet_0010_02 packet)
		{
			// The feed result packet carries the event for every production step of an animal. The
			// cast gives null for any other result type, and the field access then throws.
			return (packet.res.value as PResFeedAnimal).rfa_um_event;
		}

		protected override uint StartProductionVariance {
			get {
				return 9;
			}
		}

		protected override uint SpeedupProductionVariance {
			get {
				return 21;
			}
		}

		protected override uint CollectProductVariance {
			get {
				return 10;
			}
		}
	}
}
