/*
 * Works in two steps: it builds an instruction from a skeleton, then a mesh with materials from
 * that instruction.
 */
using System.Collections.Generic;

namespace Spine.Unity.MeshGeneration {
	public interface ISubmeshedMeshGenerator {
		SubmeshedMeshInstruction GenerateInstruction (Skeleton skeleton);
		MeshAndMaterials GenerateMesh (SubmeshedMeshInstruction wholeMeshInstruction);
		List<Slot> Separators { get; }
	}
}
