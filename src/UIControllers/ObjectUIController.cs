/*
 * Generic base that exposes the inherited controller cast with as to TController, giving null on a
 * type mismatch.
 */
using Controllers;

using UnityDI;

using UnityEngine;

namespace UIControllers
{
	public abstract class ObjectUIController<TController> : AbstractObjectUIController
		where TController : class, IAbstractObjectController
	{
		protected TController ObjectController
		{
			get
			{
				return controller as TController;
			}
		}	
	}
}
