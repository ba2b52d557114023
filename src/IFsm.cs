public interface IFsm
{
	void toNextState();
}
