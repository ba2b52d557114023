/*
 * Dialog that only registers itself with IoCContainer on Awake.
 */
using UnityEngine;
using IoC;

namespace UIControllers
{
	public class PetalFallUIController : DialogUIController
	{
		protected override void Awake()
		{
			base.Awake();
			IoCContainer.RegisterInstance(this);
		}
	}
}
