/*
 * Base class for tab content panels: showing or hiding a panel sets its GameObject's active state,
 * and subclasses may override these virtual methods.
 */
using UnityEngine;
using Controllers;

namespace UIControllers
{
	public class PrinceHouseTabContentUIController : DependentBehaviour
	{
		#region IUIController implementation
		public virtual void display ()
		{
			this.gameObject.SetActive (true);
		}

		public virtual void hide ()
		{
			this.gameObject.SetActive (false);
		}

		#endregion

		#region interface
		/// <summary>
		/// These hooks do nothing by default, so any tab can receive the call without checking its
		/// type.
		/// </summary>
		public virtual void scrollToReward (string kind)
		{
		}

		public virtual void scrollToCollection(string kind)
		{
		}

		public virtual void onScrollValueChanged(Vector2 val)
		{
		}
		#endregion
	}
}
