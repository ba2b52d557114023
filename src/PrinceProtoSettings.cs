/*
 * Protocol and client versions set on the component, logged on Awake and registered in the IoC
 * container whenever the component is enabled.
 */
using UnityEngine;
using System;

public class PrinceProtoSettings : MonoBehaviour {
	
	public int protoVersion = 0;
	public int clientVersion = 0;
	
	void Awake(){
		Debug.Log ( String.Format("--->>> pv:{0}; cv:{1}", protoVersion, clientVersion));
	}
	void OnEnable(){
		IoC.IoCContainer.RegisterInstance<PrinceProtoSettings> ( this );
  	}
}
