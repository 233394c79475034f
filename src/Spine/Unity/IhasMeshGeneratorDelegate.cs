/*
 * Declares a callback that gets a mesh generator's vertex, UV and color buffers along with the
 * vertex count.
 */
using UnityEngine;

namespace Spine.Unity {
	public delegate void MeshGeneratorDelegate (MeshGeneratorBuffers buffers);

	public struct MeshGeneratorBuffers {
		public int vertexCount;
		public Vector3[] vertexBuffer;
		public Vector2[] uvBuffer;
		public Color32[] colorBuffer;
		public MeshGenerator meshGenerator;
	}



}
