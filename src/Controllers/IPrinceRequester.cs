/*
 * Asks for the prince: an owner check, the arrive position and an arrival callback.
 */
namespace Controllers
{
	public interface IPrinceRequester
	{
		bool BelondsToObject(IAbstractObjectController objectController);

		Models.Position ArrivePosition { get; }

		void OnPrinceArrived();
	}
}
