/*
 * Turns the reward goodies in an action response into resources and shows them falling from the
 * game object the action concerned. The object is taken from the result according to its type: a
 * plain object, or the building, seedbed or animal nested in construction, planting, feeding and
 * crafting results. When no object is found, subscribers to onDropWithoutObject receive the
 * resources instead.
 */
using Controllers;
using proto.game.family_0010;
using proto.game.family_0010.packet_0010_02;
using proto.model;
using Cyrifen;
using UIControllers.FallingResourceHeap;
using Models;
using System;


public class UserActionResponse : PrinceProtoBaseResponse<Packet_0010_02> {

	public delegate void DropWithoutObjectHandler(IResources drop);
	public event DropWithoutObjectHandler onDropWithoutObject;

	private Lazy.LazyDependency<ResourceHeapsController> _resourceHeapsController = new Lazy.LazyDependency<ResourceHeapsController>();
	private Lazy.LazyDependency<WorldController> _WorldController = new Lazy.LazyDependency<WorldController>();
	private Lazy.LazyDependency<FallingResourceHeapUIController> _fallingResourceHeapUIController = new Lazy.LazyDependency<FallingResourceHeapUIController>();

	protected ResourceHeapsController resourceHeapsController {get {return _resourceHeapsController.Force;}}
	protected WorldController WorldController {get {return _WorldController.Force;}}
	protected FallingResourceHeapUIController fallingResourceHeapUIController {get {return _fallingResourceHeapUIController.Force;}}

	/// <summary>
	/// Virtual so that derived responses can change how resources are shown; here they go to the
	/// falling-heap UI for the given object controller.
	/// </summary>
	protected virtual void emitResources(IAbstractObjectController objectController, IResources resources){
		fallingResourceHeapUIController.emit(objectController, resources);
	}

	protected override void handlePacket(Packet_0010_02 packet) {
		// A response with an empty goodies list does nothing.
		if (packet.goodies.Count > 0) {
			var action = packet.res;
			PObj obj = null;
			if (packet.res.value is PObj) {
				obj = packet.res.value as PObj;
			} else if (packet.res.value is PResConstructionBuilding) {
				obj = (packet.res.value as PResConstructionBuilding).rcb_building;
			} else if (packet.res.value is PResPlantSeedbed) {
				obj = (packet.res.value as PResPlantSeedbed).rpsb_seedbed;
			} else if (packet.res.value is PResFeedAnimal) {
				obj = (packet.res.value as PResFeedAnimal).rfa_animal;
			} else if(packet.res.value is PResCraft){
				obj = (packet.res.value as PResCraft).rc_building;
			}

			if (obj != null) {
				var goodies = Models.ResourcesFactory.ResourcesOfPCost(packet.goodies);
				// The world object is looked up by the result's obj_id.
				emitResources(WorldController.findObject<IAbstractObjectController>(obj.obj_id), goodies);
			} else {
				var goodies = Models.ResourcesFactory.ResourcesOfPCost(packet.goodies);
				// With no subscribers, the resources are built but not shown anywhere.
				if(onDropWithoutObject != null){
					onDropWithoutObject(goodies);
				}
			}
		}
	}
}
