/*
 * Base for heap income destinations, which show or hide for a resource immediately or after a
 * delay in seconds.
 */
namespace UIControllers
{
	public abstract class ResourceHeapIncomeDestinationUIController : Controllers.DependentBehaviour
	{ 
		public abstract void display(Models.IResource resource);
		public abstract void hide();
		public abstract void delayedDisplay(Models.IResource resource, float seconds);
		public abstract void delayedHide(float seconds);
	}
}
