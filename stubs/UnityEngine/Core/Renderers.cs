// Stand-in for Unity's renderers and MeshFilter as plain holders; nothing is drawn.
namespace UnityEngine
{
	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh;

		public Mesh mesh
		{
			get
			{
				// Returns sharedMesh itself, where Unity hands out a copy.
				if (sharedMesh == null)
					sharedMesh = new Mesh();
				return sharedMesh;
			}
			set { sharedMesh = value; }
		}
	}

	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		public Material sharedMaterial;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public bool isVisible
		{
			// Ignores cameras, unlike Unity.
			get { return m_Enabled && gameObject.activeInHierarchy; }
		}

		public Material material
		{
			get
			{
				// Gives the shared material, not Unity's per-renderer copy.
				if (sharedMaterial == null)
					sharedMaterial = new Material((Shader)null);
				return sharedMaterial;
			}
			set { sharedMaterial = value; }
		}
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public sealed class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[0];

		public int positionCount
		{
			get { return positions.Length; }
			set { System.Array.Resize(ref positions, value); }
		}

		public void SetPosition(int index, Vector3 position)
		{
			if (index >= positions.Length)
				positionCount = index + 1;
			positions[index] = position;
		}
	}

	public sealed class TrailRenderer : Renderer
	{
	}

	public sealed class ParticleSystemRenderer : Renderer
	{
	}
}
