/*
 * How bloom is blended onto the screen: screen (0) or add (1).
 */
using UnityEngine;


namespace UnityStandardAssets.ImageEffects
{
	public enum BloomScreenBlendMode
	{
		Screen  = 0,
		Add     = 1,
	}
}
