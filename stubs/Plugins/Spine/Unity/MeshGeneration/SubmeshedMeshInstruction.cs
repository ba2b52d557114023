// Stand-in for spine-unity's SubmeshedMeshInstruction (mesh generation; nothing is rendered here).
namespace Spine.Unity.MeshGeneration {
	public class SubmeshedMeshInstruction {
	}
}
