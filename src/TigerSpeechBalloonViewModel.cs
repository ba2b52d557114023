/// <summary>
/// What the tiger says; text is a localization key.
/// </summary>
public struct TigerSpeechBalloonViewModel
{
	public string text;

	public TigerSpeechBalloonViewModel(string text)
	{
		this.text = text;
	}
}
