/*
 * Executes a board order by sending BOARD_ORDER_EXECUTE with the order resource's kind. It uses
 * the replace-order response, which createResponse gives the completed order as the order to
 * replace.
 */
using proto.game.family_0010;
using package_0010_01 = proto.game.family_0010.packet_0010_01.PAction;
using Models;

public class CompleteOrderRequest : PrinceProtoGameRequest<Packet_0010_01, ReplaceOrderResponse> {

    private OrderModel orderToComplete;

    protected override ReplaceOrderResponse createResponse() {
        var response = base.createResponse();
        response.orderToReplace = orderToComplete;
        return response;
    }

    public void run(OrderModel orderToComplete) {
        this.orderToComplete = orderToComplete;
        run(
            new Packet_0010_01(
                package_0010_01.Create(package_0010_01.BOARD_ORDER_EXECUTE, orderToComplete.Resource.Kind)));
    }
}
