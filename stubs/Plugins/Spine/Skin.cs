// Stand-in for Spine's Skin: a named set of attachments.
namespace Spine {
	public class Skin {
	}
}
