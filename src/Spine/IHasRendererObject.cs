/*
 * Declares a read-only, untyped RendererObject property for implementing types.
 */
namespace Spine {
	public interface IHasRendererObject {
		object RendererObject { get; }
	}
}
