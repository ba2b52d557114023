/*
 * IAbstractObjectController with no members added, so a type can be picked by it.
 */
namespace Controllers
{
	public interface IPondController : IAbstractObjectController
	{
	}
}
