/*
 * Texture filtering modes, both plain and mipmapped, in nearest and linear combinations.
 */
namespace Spine {
	public enum TextureFilter {
		Nearest,
		Linear,
		MipMap,
		MipMapNearestNearest,
		MipMapLinearNearest,
		MipMapNearestLinear,
		MipMapLinearLinear
	}
}
