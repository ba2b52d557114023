/*
 * Sends an empty events packet; the reply is accepted without any handling.
 */
using proto.game.family_0010;

public class FetchEventsRequest : PrinceProtoGameRequest<Packet_0010_03, FetchEventsResponse> {

    public void run() {
        run(
            new Packet_0010_03());
    }
}
