/*
 * Defines how buy and move packets for a placeable object are built. The interface accepts any
 * purchasable model, and the generic base stores it typed. The buy action is assembled from two
 * values each subclass supplies, and the move action from the object kind, id and position.
 */
using proto.game.family_0010;
using proto.game.family_0010.packet_0010_01;
using proto.model;
using PAction = proto.game.family_0010.packet_0010_01.PAction;
using model = Models;

namespace Controllers
{
	public interface IPurchasableObjectNetworkHelper
	{
		model.IPurchasableObjectModel Model { set; }
		Packet_0010_01 BuyPacket { get; }
		Packet_0010_01 MovePacket { get; }
	}

	public abstract class PurchasableObjectNetworkHelper<TModel> : IPurchasableObjectNetworkHelper where TModel : model.IPurchasableObjectModel
	{
		model.IPurchasableObjectModel IPurchasableObjectNetworkHelper.Model {
			set {
				// The cast throws InvalidCastException when a helper is given a model of another
				// type.
				Model = (TModel)value;
			}
		}

		public TModel Model {
			protected get;
			set;
		}

		public Packet_0010_01 BuyPacket {
			get {
				return new Packet_0010_01( PAction.Create (BuyPacketVariance, BuyPacketValue) );
			}
		}

		public Packet_0010_01 MovePacket {
			get {
				return new Packet_0010_01( PAction.Create (PAction.MOVE, PMove.Create (PObjKind.Create (ObjKindVariance), Model.Id, Model.Position.ToPPos)) );
			}
		}

		protected abstract uint BuyPacketVariance { get; }
		protected abstract System.Object BuyPacketValue { get; }

		protected abstract uint ObjKindVariance { get; }

	}
}
