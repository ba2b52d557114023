/*
 * Gives every derived request its request factory, queue and error handling service from the IoC
 * container, plus the shared packet-to-bytes converter. All of them are resolved at construction.
 */
using proto;
using IoC;

public abstract class PrinceProtoAbstractRequest<TPacket, TResponse> 
    : ProtoAbstractRequest<TPacket, TResponse> 
        where TPacket : IRequestPacket
        where TResponse : IProtoResponse, new() {
    public PrinceProtoAbstractRequest() : base(
        IoCContainer.Resolve<IRequestFactory>(),
        IoCContainer.Resolve<IRequestQueue>(),
        PrincePacketToBytesConverter.instance,
        IoCContainer.Resolve<ErrorHandlingService>()) {}
}
