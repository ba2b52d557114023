// Stand-in for UnityEngine.UI.Image: a picture holding its sprite and fill amount.
namespace UnityEngine.UI
{
	/// <summary>
	/// Only holds sprite and fill; Unity's Image also draws.
	/// </summary>
	public class Image : MaskableGraphic
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1f;
		[System.NonSerialized] Sprite m_OverrideSprite;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }

		public Sprite overrideSprite
		{
			get { return m_OverrideSprite == null ? sprite : m_OverrideSprite; }
			set { m_OverrideSprite = value; }
		}

		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
	}
}
