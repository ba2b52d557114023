/*
 * Replaces orderToReplace, which must be set before handling, with the order from the response. A
 * null result passes null to replaceOrder; otherwise the value is cast to PBoardOrder and wrapped
 * in an OrderModel.
 */
using proto.game.family_0010;
using proto.game.family_0010.packet_0010_02;
using proto.model;

public class ReplaceOrderResponse : PrinceProtoBaseResponse<proto.game.family_0010.Packet_0010_02> {

	private Lazy.LazyDependency<OrdersController> _ordersController = new Lazy.LazyDependency<OrdersController>();	

	protected OrdersController ordersController {get {return _ordersController.Force;}}

	public Models.OrderModel orderToReplace;

	protected override void handlePacket(Packet_0010_02 packet) {
		if (packet.res.value == null) {
			ordersController.replaceOrder(orderToReplace, null);
		} else {
			ordersController.replaceOrder(orderToReplace, new Models.OrderModel((PBoardOrder)packet.res.value));
		}
    }
}
