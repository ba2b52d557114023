/*
 * Tweak mode: basic (0) or complex (1).
 */
using UnityEngine;


namespace UnityStandardAssets.ImageEffects
{
	public enum TweakMode34 
	{
		Basic = 0,
		Complex = 1
	}
}
