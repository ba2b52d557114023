/*
 * Base for game requests, which build their URLs through the shared PrinceGameUrlFactory instance;
 * the auth base uses a separate factory.
 */
using proto;

public abstract class PrinceProtoGameRequest<TPacket, TResponse> 
    : PrinceProtoAbstractRequest<TPacket, TResponse> 
        where TPacket : IRequestPacket
        where TResponse : IProtoResponse, new() {
    protected override IRequestUrlFactory getRequestUrlFactory() {
        return PrinceGameUrlFactory.instance;
    }
}
