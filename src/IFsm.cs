/// <summary>
/// Set into each state by AbstractFsm.addState, so the state can call toNextState.
/// </summary>
public interface IFsm
{
	void toNextState(FsmTransition transition = null);
}
