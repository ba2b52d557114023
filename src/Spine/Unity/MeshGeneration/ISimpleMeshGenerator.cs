/*
 * Builds a Unity Mesh from a skeleton at a scale that can be set.
 */
using UnityEngine;

namespace Spine.Unity.MeshGeneration {
	public interface ISimpleMeshGenerator {
		float Scale { set; }
		Mesh GenerateMesh (Skeleton skeleton);
		Mesh LastGeneratedMesh { get; }
	}
}
