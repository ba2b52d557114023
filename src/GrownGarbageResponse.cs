/*
 * Turns each object in the reply into a controller with the factory from the IoC container and
 * passes the list to the growth-garbage controller to grow. It then stores the packet's nearest
 * grow time on that controller.
 */
using proto.game.family_0010;
using Lazy;
using Controllers;

public class GrownGarbageResponse : PrinceProtoBaseResponse<Packet_0010_05> {
    private LazyDependency<GrowthGarbageController> _growthGarbageController = new LazyDependency<GrowthGarbageController>();
    protected GrowthGarbageController growthGarbageController {
        get {
            return _growthGarbageController.Force;
        }
    }

    protected override void handlePacket(Packet_0010_05 packet){
        IObjectControllersFactory objectControllersFactory = IoC.IoCContainer.Resolve<IObjectControllersFactory>();
        growthGarbageController.growGarbages(packet.garbages.ConvertAll(pobj => objectControllersFactory.create(pobj) as GarbageController));
        growthGarbageController.NearestGrowTime = packet.nearest_garbage_grow_time;
    }
}
