/*
 * HDR bloom setting: automatic, on or off.
 */
using UnityEngine;


namespace UnityStandardAssets.ImageEffects
{
	public enum HDRBloomMode
	{
		Auto,
		On,
		Off,
	}
}
