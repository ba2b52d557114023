/*
 * Makes object controllers from a kind or a PObj source, and assembles an already made controller.
 */
namespace Controllers
{
	public interface IObjectControllersFactory
	{
		IAbstractObjectController create(string kind);

		IAbstractObjectController create(proto.model.PObj source, bool inactive = false);

		IAbstractObjectController assembleController(IAbstractObjectController controller);
	}
}
