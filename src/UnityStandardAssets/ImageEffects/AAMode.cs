/*
 * Anti-aliasing techniques to choose from: several FXAA variants, NFAA, SSAA and DLAA.
 */
namespace UnityStandardAssets.ImageEffects
{
	public enum AAMode
	{
		FXAA2,
		FXAA3Console,
		FXAA1PresetA,
		FXAA1PresetB,
		NFAA,
		SSAA,
		DLAA,
	}
}
