/*
 * Applies a purchase reply after the shared user-action handling. For garden, garbage, decor and
 * rare results, the object in the reply initializes the controller the request supplied. A
 * fertilizer result that reports growth turns each returned object into a controller and hands the
 * list to the growth-garbage controller.
 */
using UnityEngine;
using System.Collections.Generic;
using Lazy;
using proto.game.family_0010;
using package_0010_02 = proto.game.family_0010.Packet_0010_02_variants;

public class BuyObjectResponse : UserActionResponse {

    private LazyDependency<GrowthGarbageController> _growthGarbageController = new LazyDependency<GrowthGarbageController>();
    protected GrowthGarbageController growthGarbageController {
        get {
            return _growthGarbageController.Force;
        }
    }
 
    public Controllers.IPurchasableObjectController objectController { private get; set; }

    protected override void handlePacket(Packet_0010_02 packet) {
        base.handlePacket(packet);
        switch (packet.res.variance) {
            case package_0010_02.GARDEN:
			case package_0010_02.NEW_GARBAGE:
			case package_0010_02.NEW_NEW_DECOR:
			case package_0010_02.NEW_NEW_RARE:
			    objectController.initialize((proto.model.PObj)packet.res.value);
                break;
            case package_0010_02.RES_USE_FERTILIZER:
                proto.model.PResUseFeritilizer response = packet.res.value as proto.model.PResUseFeritilizer;
                // Other fertilizer variances change nothing here.
                if(response.variance ==  proto.model.PResUseFeritilizer.RES_USE_FERTILIZER_GROW){
                    List<proto.model.PObj> growthGarbages = response.value as List<proto.model.PObj>;
                    Controllers.IObjectControllersFactory objectControllersFactory = IoC.IoCContainer.Resolve<Controllers.IObjectControllersFactory>();
                    // The factory comes from the IoC container, and each created controller is
                    // cast with as, so a controller that isn't a GarbageController becomes a null
                    // entry in the list.
                    growthGarbageController.growGarbages(growthGarbages.ConvertAll(pobj => objectControllersFactory.create(pobj) as Controllers.GarbageController));
                }
                break;
		}
    }
}
