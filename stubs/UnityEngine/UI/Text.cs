// Stand-in for UnityEngine.UI.Text: a label holding its string.
namespace UnityEngine.UI
{
	public class Text : MaskableGraphic
	{
		[SerializeField] string m_Text = "";

		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
	}
}
