/// <summary>
/// Builds an FsmTransition, which AbstractFsm.toNextState follows from From to To.
/// </summary>
public static class FsmFactory
{
	public static FsmTransition createTransition(IFsmState from, IFsmState to)
	{
		return new FsmTransition(from, to);
	}
}
