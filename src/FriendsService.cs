/*
 * A button view whose write-only viewModel shows or hides its whole game object by the visible
 * flag.
 */
using Controllers;
using Events;

public struct FriendNextButtonViewModel
{
    public bool visible;

    public FriendNextButtonViewModel(bool visible)
    {
        this.visible = visible;
    }
}

public class FriendNextButtonView : LoggableBehaviour
{
    public FriendNextButtonViewModel viewModel
    {
        set
        {
            gameObject.SetActive(value.visible);
        }
    }
}
