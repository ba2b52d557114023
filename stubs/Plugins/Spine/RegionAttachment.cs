// Stand-in for Spine's RegionAttachment.
namespace Spine {
	public class RegionAttachment : Attachment {
	}
}
