namespace Spine {
	/// <summary>
	/// The interface a specific attachment loader needs to implement.
	/// </summary>
	public interface AttachmentLoader {
		/// <summary>
		/// Creates a <see cref="RegionAttachment"/>.
		/// <param name="skin">May be null</param>
		/// </summary>
		RegionAttachment NewRegionAttachment (Skin skin, string name, string path);

		/// <summary>
		/// Creates a <see cref="MeshAttachment"/>.
		/// <param name="skin">May be null</param>
		/// </summary>
		MeshAttachment NewMeshAttachment (Skin skin, string name, string path);

		/// <summary>
		/// Creates a <see cref="BoundingBoxAttachment"/>.
		/// <param name="skin">May be null</param>
		/// </summary>
		BoundingBoxAttachment NewBoundingBoxAttachment (Skin skin, string name);

		/// <summary>
		/// Creates a <see cref="PathAttachment"/>.
		/// <param name="skin">May be null</param>
		/// </summary>
		PathAttachment NewPathAttachment (Skin skin, string name);

		/// <summary>
		/// Creates a <see cref="PointAttachment"/>.
		/// <param name="skin">May be null</param>
		/// </summary>
		PointAttachment NewPointAttachment (Skin skin, string name);

		/// <summary>
		/// Creates a <see cref="ClippingAttachment"/>.
		/// <param name="skin">May be null</param>
		/// </summary>
		ClippingAttachment NewClippingAttachment (Skin skin, string name);
	}
}
