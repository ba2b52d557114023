using IoC;
using UIComponents;
using UIControllers;

/// <summary>
/// Speech balloon over the tiger; there is one balloon, pushed on the tiger's UI stack as it is.
/// </summary>
public class TigerSpeechBalloonView : GenericIconUIController<TigerController>
{
	public LocalizableText text;

	protected override void Awake()
	{
		base.Awake();
		IoCContainer.RegisterInstance(this);
		gameObject.SetActive(false);
	}

	public TigerSpeechBalloonViewModel viewModel
	{
		set { text.text = value.text; }
	}

	public override void hide()
	{
		hide(false);
	}

	public override IAbstractObjectUIController Clone
	{
		get { return this; }
	}
}
