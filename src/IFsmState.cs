/// <summary>
/// AbstractFsm sets fsm when adding it and calls onExit before the next state's onEnter.
/// </summary>
public interface IFsmState
{
	IFsm fsm { set; }

	void onEnter();

	void onExit();
}
