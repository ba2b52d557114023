using Controllers;
using UnityEngine;

namespace UIControllers
{
	/// <summary>
	/// Icon placed in the object's icon container, so it moves with the object.
	/// </summary>
	public class IconUIController : AbstractObjectUIController, IIconUIController
	{
		public override void show(IWithUIStack objectController)
		{
			base.show(objectController);
			var withUIStack = objectController as WithUIStackController;
			if (withUIStack != null && withUIStack.IconContainer != null)
			{
				transform.SetParent(withUIStack.IconContainer, false);
				transform.localPosition = Vector3.zero;
			}
		}
	}
}
