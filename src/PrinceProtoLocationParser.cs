/*
 * Applies one location's server payload: its integer selects the location in the world controller,
 * and its object list goes through the inherited object parsing.
 */
using UnityEngine;
using proto;
using proto.model;
using Models;
using Lazy;

using LC = Controllers.LocationController;

public class PrinceProtoLocationParser : PrinceProtoObjectsListParser{
   
	private i_a_PObj_a source;
  
	protected Controllers.WorldController worldController{ get {	return _worldController.Force; } }
	private LazyDependency<Controllers.WorldController> _worldController = new LazyDependency<Controllers.WorldController>();

	public PrinceProtoLocationParser(i_a_PObj_a source)
	{
		this.source = source;
	}
  
	/// <summary>
	/// Only clears the lock flag; no objects are parsed here.
	/// </summary>
	public void unlockLocation(){
		var model = this.worldController.getLocation( source.field_0 );
		model.Model.Locked = false;
	}
	public void parse(){
		var model = this.worldController.getLocation( source.field_0 );
		// Clearing before parsing keeps objects from an earlier parse from mixing with the new
		// list.
		model.clear();
		parseObjectsList( source.field_1 );
	}
}
