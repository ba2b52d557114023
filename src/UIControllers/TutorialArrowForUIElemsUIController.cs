/*
 * Points a tutorial arrow at the centre of a UI element. The arrow registers itself with the IoC
 * container, starts hidden, and is shown and placed by display.
 */
using UnityEngine;
using UnityDI;

using Controllers;

namespace UIControllers
{
	public class TutorialArrowForUIElemsUIController : DependentBehaviour
	{
		

		protected override void Awake()
		{
			base.Awake();
			IoC.IoCContainer.RegisterInstance(this);

			gameObject.SetActive(false);
		}

		
		public void display(Component component)
		{
			this.gameObject.SetActive(true);

			// The component must be on a RectTransform. The rect centre is mapped to world space,
			// then into the arrow parent's local space, and used as the anchored position.
			RectTransform rt = component.transform as RectTransform;
			Vector2 componentCenter = rt.rect.center;

			(this.transform as RectTransform).anchoredPosition = this.transform.parent.InverseTransformPoint(component.transform.localToWorldMatrix.MultiplyPoint3x4(componentCenter));
		}


		public void hide()
		{
			this.gameObject.SetActive(false);
		}
	}
}
