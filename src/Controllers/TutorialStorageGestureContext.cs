/*
 * Tutorial storage context that registers itself on Awake and handles storage controllers exactly
 * as its base does, using its own layer value.
 */
using IoC;
using UnityDI;

namespace Controllers
{
	public class TutorialStorageGestureContext: TutorialBaseGestureContext<StorageController>
	{
		[Dependency]
		public TutorialController TutorialController {private get; set;}

		protected override void Awake()
		{
			base.Awake();
			IoC.IoCContainer.RegisterInstance(this);
		}
		
		protected override void handleController (StorageController controller)
		{
			base.handleController (controller);
		}

		protected override int Layer {
			get { return 0x400;}
		}
	}
}
