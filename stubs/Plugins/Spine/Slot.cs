// Stand-in for Spine's Slot: a place of a skeleton that holds an attachment.
namespace Spine {
	public class Slot {
	}
}
