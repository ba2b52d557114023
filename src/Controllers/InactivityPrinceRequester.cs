/*
 * Represents a request for the prince to come to one wrapped object. The arrival point is that
 * object's position, offset along X by the object's width. The request matches only that same
 * controller instance. On arrival it gets PrinceController from the container and calls postflight
 * and then idle.
 */
using Lazy;

namespace Controllers
{
    public class InactivityPrinceRequester : IPrinceRequester
    {
        private IAbstractObjectController wrappedObject;

        public InactivityPrinceRequester(IAbstractObjectController wrappedObject)
        {
            this.wrappedObject = wrappedObject;
        }
        
        public void OnPrinceArrived()
        {
            // The prince is resolved at arrival time from the container, so this instance holds no
            // reference to it.
            var princeController = IoC.IoCContainer.Resolve<PrinceController>();
            princeController.postflight();
            princeController.idle();
        }
        
        public bool BelondsToObject(IAbstractObjectController objectController)
        {
            return objectController.Equals(wrappedObject);
        }
        
        public Models.Position ArrivePosition {
            get {
				return wrappedObject.Model.Position.clone(
	                new Models.PositionOffset(wrappedObject.Model.Size.X, 0)
	            );
            }
        }
    }
}
