// Stand-in for Spine's AtlasPage: one texture page of an atlas.
namespace Spine {
	public class AtlasPage {
	}
}
