// Stand-in for spine-unity's MeshAndMaterials (mesh generation; nothing is rendered here).
namespace Spine.Unity.MeshGeneration {
	public class MeshAndMaterials {
	}
}
