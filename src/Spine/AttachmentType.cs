/*
 * Attachment kinds, including linked and weighted mesh variants.
 */
namespace Spine {
	public enum AttachmentType {
		region, boundingbox, mesh, weightedmesh, linkedmesh, weightedlinkedmesh
	}
}
