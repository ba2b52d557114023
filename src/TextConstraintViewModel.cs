/// <summary>
/// A constraint told by a localized text.
/// </summary>
public class TextConstraintViewModel : IConstraintViewModel
{
	public string text;

	public TextConstraintViewModel(string text)
	{
		this.text = text;
	}
}
