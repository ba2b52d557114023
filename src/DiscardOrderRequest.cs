/*
 * Skips a board order by sending BOARD_ORDER_SKIP with the order resource's kind. Like order
 * completion, it uses the replace-order response and gives it the discarded order as the order to
 * replace.
 */
using proto.game.family_0010;
using package_0010_01 = proto.game.family_0010.packet_0010_01.PAction;
using Models;

public class DiscardOrderRequest : PrinceProtoGameRequest<Packet_0010_01, ReplaceOrderResponse> {

    private OrderModel orderToDiscard;

    protected override ReplaceOrderResponse createResponse() {
        var response = base.createResponse();
        response.orderToReplace = orderToDiscard;
        return response;
    }

    public void run(OrderModel orderToDiscard) {
        this.orderToDiscard = orderToDiscard;
        run(
            new Packet_0010_01(
                package_0010_01.Create(package_0010_01.BOARD_ORDER_SKIP, orderToDiscard.Resource.Kind)));
    }
}
