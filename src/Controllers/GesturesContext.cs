/*
 * Base for gesture contexts. The stack manager calls OnPushed or OnBubbled to activate a context's
 * GameObject and hook its gesture handlers, and OnPopped or OnDeepen to deactivate it and unhook
 * them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Controllers
{
	public class GesturesContext : DependentBehaviour
	{
		public bool Disable;

		protected override void Start ()
		{
			base.Start ();
			if (Disable) {
				StartCoroutine (lateDisable());
			}
		}

		private IEnumerator lateDisable() {
			yield return null;
			gameObject.SetActive (false);
		}
		
		protected virtual void subscribe() { }

		protected virtual void unsubscribe() { }

		public virtual void OnPushed() {
			gameObject.SetActive (true);
			subscribe();
		}

		public virtual void OnBubbled() {
			gameObject.SetActive (true);
			subscribe ();
		}

		public virtual void OnPopped(GesturesContext popByContext) {
			gameObject.SetActive (false);
			unsubscribe();
		}

		public virtual void OnDeepen(GesturesContext deepenByContext) {
			gameObject.SetActive (false);
			unsubscribe ();
		}

		/// <summary>
		/// True lets the manager keep this context under a new one through OnDeepen instead of
		/// popping it.
		/// </summary>
		public virtual bool isStackableWithContext(GesturesContext deepenByContext) {
			return true;
		}
	}
}
