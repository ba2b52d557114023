// Stand-in for Spine's MeshAttachment.
namespace Spine {
	public class MeshAttachment : Attachment {
	}
}
