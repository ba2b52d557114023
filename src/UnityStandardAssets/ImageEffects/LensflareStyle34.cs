/*
 * Lens flare styles: ghosting, anamorphic or both combined, with values 0 to 2.
 */
using UnityEngine;


namespace UnityStandardAssets.ImageEffects
{
	public enum LensflareStyle34 
	{
		Ghosting        = 0,
		Anamorphic      = 1,
		Combined        = 2,
	}
}
