// Stand-in for Spine's Attachment: what a slot shows.
namespace Spine {
	public abstract class Attachment {
	}
}
