using Controllers;
using IoC;

/// <summary>
/// The overgrown pond that lies in the pond's place until the pond is built.
/// </summary>
public class OvergrownPond : LoggableBehaviour
{
	protected override void Awake()
	{
		base.Awake();
		IoCContainer.RegisterInstance(this);
	}

	public void display()
	{
		gameObject.SetActive(true);
	}

	public void hide()
	{
		gameObject.SetActive(false);
	}
}
