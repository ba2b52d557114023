/*
 * Object controller that is told when its upgrade has been approved.
 */
namespace Controllers
{
	public interface IUpgradableObjectController : IAbstractObjectController
	{
		void updrageApproved();
	}
}
