/// <summary>
/// Fixed pair of states; AbstractFsm takes the first whose From is current.
/// </summary>
public class FsmTransition
{
	public FsmTransition(IFsmState from, IFsmState to)
	{
		From = from;
		To = to;
	}

	public IFsmState From { get; private set; }

	public IFsmState To { get; private set; }
}
