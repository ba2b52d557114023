/*
 * Supplies the animal-specific packet pieces to ProducerNetworkHelper. Buying sends NEW_ANIMAL
 * with the model's kind and grid position. The production cycle maps to feeding, feeding speed-up
 * and reward collection, and move packets tag the object as an animal.
 */
using Lazy;
using proto.game.family_0010;
using proto.model;
using PAction = proto.game.family_0010.packet_0010_01.PAction;
using UnityEngine;

namespace Controllers
{
	public class AnimalNetworkHelper : ProducerNetworkHelper<Models.AnimalModel>
	{
		protected override System.Object BuyPacketValue {
			get {
				return PNewAnimal.Create (Model.Kind, Model.Position.ToPPos);
			}
		}

		protected override uint BuyPacketVariance {
			get {
				return PAction.NEW_ANIMAL;
			}
		}

		protected override uint ObjKindVariance {
			get {
				return PObjKind.O_KANIMAL;
			}
		}

		/// <summary>
		/// Default flow way for PResFeedAnimal dirty hack
		/// </summary>
		/// <returns>The event.</returns>
		/// <param name="packet">Packet.</param>
		public override PUmEvent getEvent( Packet_0010_02 packet)
		{
			// Expects the response value to be PResFeedAnimal; any other type makes the as-cast
			// null, and reading rfa_um_event then throws.
			return (packet.res.value as PResFeedAnimal).rfa_um_event;
		}

		protected override uint StartProductionVariance {
			get {
				return PAction.FEED_ANIMAL;
			}
		}

		protected override uint SpeedupProductionVariance {
			get {
				return PAction.ANIMAL_FEEDING_SPEED_UP;
			}
		}

		protected override uint CollectProductVariance {
			get {
				return PAction.EATING_REWARD_ANIMAL;
			}
		}
	}
}
