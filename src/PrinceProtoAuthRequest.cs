/*
 * Base for requests whose URLs come from the shared PrinceAuthUrlFactory instance instead of the
 * game factory.
 */
using proto;

public abstract class PrinceProtoAuthRequest<TPacket, TResponse> 
    : PrinceProtoAbstractRequest<TPacket, TResponse> 
        where TPacket : IRequestPacket
        where TResponse : IProtoResponse, new() {

    protected override IRequestUrlFactory getRequestUrlFactory() {
        return PrinceAuthUrlFactory.instance;
    }
}
