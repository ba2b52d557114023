// Stand-in for UnityEngine.UI.InputField: an editable text field holding its text.
namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		[SerializeField] string m_Text = "";

		public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
	}
}
