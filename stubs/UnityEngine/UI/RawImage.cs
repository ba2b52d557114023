// Stand-in for UnityEngine.UI.RawImage: a picture holding its texture.
namespace UnityEngine.UI
{
	public class RawImage : MaskableGraphic
	{
		[SerializeField] Texture m_Texture;

		public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
	}
}
