// Stand-in for Spine's WeightedMeshAttachment.
namespace Spine {
	public class WeightedMeshAttachment : Attachment {
	}
}
