/*
 * Rebuilds the whole world from a user map. It cleans the world, then locks each directory
 * location whose index is missing from the map's expansions. It then parses the map objects,
 * giving any purchasable object a producer event when an event entry matches its id.
 */
using UnityEngine;
using System;
using proto;
using proto.model;
using Models;
using Lazy;

using LC = Controllers.LocationController;

using UIControllers;

public class PrinceProtoUMapParser : PrinceProtoObjectsListParser {
  
	protected ModelsDirectory modelsDirectory{ get {	return _modelsDirectory.Force; } }
	private LazyDependency<ModelsDirectory> _modelsDirectory = new LazyDependency<ModelsDirectory>(true);
  
	private PUmap pumap;
  
	/// <summary>
	/// The map defaults to null, but parse reads it directly, so a map must be passed here before
	/// parse is called.
	/// </summary>
	public PrinceProtoUMapParser (PUmap pumap = null)
	{
		this.pumap = pumap;
	}
  
	public void parse() {
  
		worldController.cleanWorld();
    
		foreach(var loc in modelsDirectory.Locations){
		  // For example, with expansions {1, 3}, locations 1 and 3 are unlocked and all others are
		  // locked.
		  loc.Locked = !pumap.expansions.Contains (loc.Index);
		}
		parseObjectsList (pumap.objects);
	}

	protected override Controllers.IAbstractObjectController parseObject(PObj pobj){
	 
		// Objects that are not purchasable return null from this override; the list parser ignores
		// the result.
		Controllers.IPurchasableObjectController purchable =  base.parseObject( pobj) as Controllers.IPurchasableObjectController;
   
		if( purchable != null){
     
		  for(int i = 0; i < pumap.events.Count; i++){
			// If several events share one id, the last one in the list is the one kept.
			if(pumap.events[i].object_id == purchable.Model.Id){
				( purchable as Controllers.IProducerController).Event = new Controllers.ProducerEvent( pumap.events[i].time );
			}
		  }
		}
   
		return purchable;
	}
}
