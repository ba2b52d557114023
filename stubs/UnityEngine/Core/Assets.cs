// Stand-in for Unity's asset types as plain holders: TextAsset, Texture, Texture2D, Sprite, Material, Shader, Mesh.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] data;

		public TextAsset() : this("")
		{
		}

		public TextAsset(string text)
		{
			data = Encoding.UTF8.GetBytes(text ?? "");
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(data); }
		}

		public override string ToString()
		{
			return text;
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public bool LoadImage(byte[] data)
		{
			// Any non-empty data counts as success here and width and height stay unchanged, while
			// Unity decodes PNG or JPG and resizes the texture.
			return data != null && data.Length > 0;
		}
	}

	public class Sprite : Object
	{
	}

	public class Shader : Object
	{
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;

		public Material(Shader shader)
		{
			this.shader = shader;
		}
	}

	public sealed class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Bounds bounds;

		public Vector3[] vertices
		{
			get { return (Vector3[])m_Vertices.Clone(); }
			set
			{
				m_Vertices = (Vector3[])value.Clone();
				RecalculateBounds();
			}
		}

		public int vertexCount
		{
			get { return m_Vertices.Length; }
		}

		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0)
			{
				bounds = new Bounds(Vector3.zero, Vector3.zero);
				return;
			}
			Vector3 min = m_Vertices[0], max = m_Vertices[0];
			foreach (Vector3 v in m_Vertices)
			{
				min = Vector3.Min(min, v);
				max = Vector3.Max(max, v);
			}
			bounds = new Bounds((min + max) * 0.5f, max - min);
		}
	}
}
