/*
 * Gives each object controller a Friend interactor chosen by its controller type, with
 * FriendDefaultInteractor for any other type. Every controller also gets a new
 * FriendObjectStardustController before it is returned.
 */
using UnityEngine;
using IoC;
using Models;
using ExternalUtils;

namespace Controllers
{
	public class FriendObjectControllersFactory : ObjectControllersFactory
	{
		public override IAbstractObjectController assembleController(IAbstractObjectController controller){
			// default
			if(controller is GarbageController){
				controller.Interactor = new FriendGarbageInteractor(controller as GarbageController);
			}else if(controller is SeedbedController){
				controller.Interactor = new FriendSeedbedInteractor(controller as SeedbedController);
			}else if(controller is AnimalController){
				controller.Interactor = new FriendAnimalInteractor(controller as AnimalController);
			}else if(controller is BuildingController){
				controller.Interactor = new FriendBuildingInteractor(controller as BuildingController);
			}else if(controller is CrafterController){
				controller.Interactor = new FriendCrafterInteractor(controller as CrafterController);
			}else if(controller is PondController){
				controller.Interactor = new FriendPondInteractor(controller as PondController);
			}else{
				controller.Interactor = new FriendDefaultInteractor(controller);
			}

			// common
			controller.StardustController = new FriendObjectStardustController();
			return controller;
		}
	}
}
