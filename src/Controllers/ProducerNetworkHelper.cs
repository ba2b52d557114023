/*
 * Builds the producer's start, speedup and collect packets as one action packet type. Subclasses
 * supply the variance numbers that tell the actions apart and the packet event mapping. By default
 * the payload is the model Id, with speedup wrapping it in PSpeedUp. A new packet is built on each
 * read of the packet properties.
 */
using proto.game.family_0010;
using packet_0010_01 = proto.game.family_0010.packet_0010_01;
using proto.model;

namespace Controllers {
    public abstract class ProducerNetworkHelper<TModel>: PurchasableObjectNetworkHelper<TModel>, IPurchasableObjectNetworkHelper, IProducerNetworkHelper where TModel: Models.IPurchasableObjectModel {

        protected ProducerNetworkHelper() {
        }
        
        abstract protected uint StartProductionVariance { get; }
        abstract protected uint SpeedupProductionVariance { get; }
        abstract protected uint CollectProductVariance { get; }

        abstract public PUmEvent getEvent(Packet_0010_02 packet);

        protected Packet_0010_01 producerPacket(uint variance, object value) {
            return new Packet_0010_01(packet_0010_01.PAction.Create(variance, value));
        }

        virtual protected object StartProductionValue { get { return Model.Id; } }
        /// <summary>
        /// The Id is cast to uint for PSpeedUp, unlike the other two payloads, which pass Model.Id
        /// as it is.
        /// </summary>
        virtual protected object SpeedupProductionValue { get { return PSpeedUp.Create((uint)Model.Id); } }
        virtual protected object CollectProductValue  { get { return Model.Id; } }

        virtual public Packet_0010_01 StartProductionPacket { get { return producerPacket(StartProductionVariance, StartProductionValue); } }
        virtual public Packet_0010_01 SpeedupProductionPacket { get { return producerPacket(SpeedupProductionVariance, SpeedupProductionValue); } }
        virtual public Packet_0010_01 CollectProductPacket { get { return producerPacket(CollectProductVariance, CollectProductValue); } }
    }

}
