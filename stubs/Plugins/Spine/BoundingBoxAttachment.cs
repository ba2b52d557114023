// Stand-in for Spine's BoundingBoxAttachment.
namespace Spine {
	public class BoundingBoxAttachment : Attachment {
	}
}
