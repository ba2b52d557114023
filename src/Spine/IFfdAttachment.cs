/*
 * Lets an attachment answer ApplyFFD for a given source attachment with a bool.
 */
namespace Spine {
	public interface IFfdAttachment {
		bool ApplyFFD (Attachment sourceAttachment);
	}
}
