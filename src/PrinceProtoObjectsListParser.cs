/*
 * Base for parsers that turn a server object list into world objects. Each object is built by the
 * factory, placed at 0,0 and then bound to a position by the world controller. After the list, the
 * overgrown pond is hidden if any object has kind bl_pond and shown otherwise. All three
 * dependencies resolve lazily on first use.
 */
using UnityEngine;
using System.Collections.Generic;
using proto;
using proto.model;
using Models;
using Lazy;

public abstract class PrinceProtoObjectsListParser {
	
	 protected OvergrownPond overgrownPond{ get {	return _overgrownPond.Force; } }
	 private LazyDependency<OvergrownPond> _overgrownPond = new LazyDependency<OvergrownPond>();
 
	 protected Controllers.WorldController worldController{ get {	return _worldController.Force; } }
	 private LazyDependency<Controllers.WorldController> _worldController = new LazyDependency<Controllers.WorldController>();
  
	 protected Controllers.IObjectControllersFactory objectControllersFactory{ get {	return _objectControllersFactory.Force; } }
	 private LazyDependency<Controllers.IObjectControllersFactory> _objectControllersFactory = new LazyDependency<Controllers.IObjectControllersFactory>();
  
	 protected PrinceProtoObjectsListParser ()
	 { }
  
 

	 /// <summary>
	 /// Virtual so that subclasses can attach more state to the controller built here.
	 /// </summary>
	 protected virtual Controllers.IAbstractObjectController parseObject(PObj pobj){
	 
		var oController = this.objectControllersFactory.create(pobj , false );
		// Placement at 0,0 comes before binding, so the binding step sees an object that is
		// already in the world.
		this.worldController.placeObject( oController , 0,0);
    
		this.worldController.bindObjectToPosition(oController);
    
		return oController;
	 }
  
	protected void parseObjectsList(List<PObj> list){
		foreach(var pobj in list){
		  parseObject( pobj );
		}
    
		// An empty list contains no pond, so the overgrown pond is then displayed.
		var isPond = list.Exists( delegate (PObj pobj) { return pobj.obj_kind == "bl_pond";} );
   
		if( isPond )
		  overgrownPond.hide();
		else overgrownPond.display();
	 }
}
