// Stand-in for spine-unity's SubmeshInstruction (mesh generation; nothing is rendered here).
namespace Spine.Unity.MeshGeneration {
	public class SubmeshInstruction {
	}
}
