using UIControllers;

/// <summary>
/// Base for dialogs shown from a view model of type T.
/// </summary>
public abstract class AbstractDialogViewController<T> : DialogUIControllerBase
{
	public virtual void display(T viewModel)
	{
		internalDisplay();
	}
}
