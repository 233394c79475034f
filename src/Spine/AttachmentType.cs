/*
 * Lists the kinds of attachment, from region to clipping, by name.
 */
namespace Spine {
	public enum AttachmentType {
		Region,
		Boundingbox,
		Mesh,
		Linkedmesh,
		Path,
		Point,
		Clipping
	}
}
