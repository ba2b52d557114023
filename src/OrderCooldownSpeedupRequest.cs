/*
 * Speeds up an order's cooldown by sending the order resource's kind, paired with a null cost, in
 * a BOARD_ORDER_COOLDOWN_SPEED_UP action.
 */
using proto.game.family_0010;
using package_0010_01 = proto.game.family_0010.packet_0010_01.PAction;
using Models;

public class OrderCooldownSpeedupRequest : PrinceProtoGameRequest<Packet_0010_01, OrderCooldownSpeedupResponse> {

    public void run(OrderModel orderModel) {
        run(
            new Packet_0010_01(
                package_0010_01.Create(package_0010_01.BOARD_ORDER_COOLDOWN_SPEED_UP, 
                    proto.game.family_0010.packet_0010_01.str_oPCost.Create(orderModel.Resource.Kind, null))));
    }
}
