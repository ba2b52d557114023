/*
 * Spreads the server's reference dictionary across client services. parseDirectory wraps it in a
 * ModelsDirectory and registers that in the IoC container. parseReferences pushes friend limits,
 * purchase prices, stardust timers and the board order cooldown into their owners.
 * parseInactiveExpansions places the objects of expansions whose location is still locked. Every
 * method does nothing when the dictionary is null.
 */
using UnityEngine;
using proto;
using proto.game.family_0005;
using proto.game.family_0005.packet_0005_02;
using proto.model;
using Models;
using Lazy;

using LC = Controllers.LocationController;

using UIControllers;
using Controllers;

public class PrinceProtoPDictParser {
  
	private PDict pdict;

	protected IFriendsRepository friendsRepository{ get {	return _friendsRepository.Force; } }
	private LazyDependency<IFriendsRepository> _friendsRepository = new LazyDependency<IFriendsRepository>();
  
	protected BuyCurrencyUIController buyCurrencyUIController{ get {	return _buyCurrencyUIController.Force; } }
	private LazyDependency<BuyCurrencyUIController> _buyCurrencyUIController = new LazyDependency<BuyCurrencyUIController>();
  
	protected Controllers.WorldController worldController{ get {	return _worldController.Force; } }
	private LazyDependency<Controllers.WorldController> _worldController = new LazyDependency<Controllers.WorldController>();
	
	protected FallStardustsController fallStardustsController{ get {	return _fallStardustsController.Force; } }
	private LazyDependency<FallStardustsController> _fallStardustsController = new LazyDependency<FallStardustsController>();
	
	public PrinceProtoPDictParser ( PDict pdict)
	{
		this.pdict = pdict;
	}
  
	public void parseDirectory() {
		if(pdict != null){
		  ModelsDirectory dir = new ModelsDirectory(pdict);
    
		  // Later resolves of ModelsDirectory from the container get this instance.
		  IoC.IoCContainer.RegisterInstance<ModelsDirectory>(dir);
		}
	}
	public void parseReferences(){
		if(pdict != null){
	  
		  // The server amounts are cast to int before they reach the repository.
		  this.friendsRepository.visitsLimit = (int)pdict.references_info.friend_visits_amount;
		  this.friendsRepository.actionsLimit = (int)pdict.references_info.friend_actions_amount;
	  
		  this.buyCurrencyUIController.SetPurchasableItemsServerInfo(pdict.stardust_price_info,  pdict.gold_price_info, pdict.coin_price_info); 
		  
		  this.fallStardustsController.Cooldown = pdict.references_info.stardust_cooldown;
		  this.fallStardustsController.Limit = pdict.references_info.stardust_limit;
		  // The show cooldown is cast to int, while the cooldown and limit are assigned as they
		  // are.
		  this.fallStardustsController.DisplayTimerLimit = (int)pdict.references_info.stardust_show_cooldown;
		  
		  // Static, so one value applies to all order models.
		  OrderModel.Cooldown = pdict.references_info.board_order_cooldown;
		}
	}
	public void parseInactiveExpansions(){
		if(pdict != null){
		
		  foreach(var iexp in pdict.map_expansions_inactive){
			// Expansions whose location is already unlocked are skipped, so none of their objects
			// are placed.
			if(!worldController.getLocation( iexp.iex_id).Model.Locked) continue;
		   
			  // Resolved once for each locked expansion rather than once per call.
			  var objsFactory = IoC.IoCContainer.Resolve<Controllers.IObjectControllersFactory>();
   
			  foreach(var pdictobj in iexp.iex_objs){
				 // The factory gets true here, while the list parser passes false for map objects.
				 Controllers.IAbstractObjectController oController = objsFactory.create(pdictobj , true );
				 this.worldController.placeObject( oController , 0,0);
			  }
		  }
		}
	}
}
