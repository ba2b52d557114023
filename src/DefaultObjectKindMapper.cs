/*
 * Passes kinds through unchanged, except prefab kind "sb_first", which gets a random suffix of 0
 * or 1.
 */
using UnityEngine;

public class DefaultObjectKindMapper : IObjectKindMapper
{
	public virtual string mapObjectKind(string source){
		return source;
	}

	public virtual string mapPrefabKind(string source){
		if(source == "sb_first"){
			return source+UnityEngine.Random.Range(0, 2);
		}else{
			return source;
		}
	}
}
