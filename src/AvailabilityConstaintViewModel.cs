/// <summary>
/// The object is not available yet (for example "coming soon"); text is a localization key.
/// </summary>
public class AvailabilityConstaintViewModel : IConstraintViewModel
{
	public string text;

	public AvailabilityConstaintViewModel(string text)
	{
		this.text = text;
	}
}
