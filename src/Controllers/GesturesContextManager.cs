/*
 * Keeps the stack of gesture contexts; the top one is the active one. Pushing either deepens the
 * current top, when it is stackable with the newcomer, or pops it. Popping the top bubbles up the
 * next one, and so does removing the top. Each transition calls the new context's OnPushed or
 * OnBubbled and the old one's OnPopped or OnDeepen, passing the other context along.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Controllers
{
	public class GesturesContextManager : LoggableBehaviour
	{
		private BasedOnListStack<GesturesContext> contextsStack;

		protected override void Awake ()
		{
			base.Awake ();
			IoC.IoCContainer.RegisterInstance <GesturesContextManager> (this);

			contextsStack = new BasedOnListStack <GesturesContext> ();
			Loggable = false;

		}

		/// <summary>
		/// Pushing the context already on top skips every callback but still pushes it, so it then
		/// sits on the stack twice. The newcomer's OnPushed runs before the old top is deepened or
		/// popped. On an empty stack the push goes through replaceContext.
		/// </summary>
		public void pushContext(GesturesContext newContext) {
			var currentContext = (contextsStack.Count > 0 ? contextsStack.Peek () : null);

			if (currentContext != null) {
				if (currentContext != newContext) {
					newContext.OnPushed ();
					if (currentContext.isStackableWithContext (newContext)) { 
						currentContext.OnDeepen (newContext);
					} else {
						contextsStack.Pop ();
						currentContext.OnPopped (newContext);
					}
				}
				contextsStack.Push (newContext);
			} else {
				replaceContext(newContext);
			}
			LogFormat ("--->GesturesContextManager newContext {0} currentContext {1}", newContext, currentContext == null ? "null" : currentContext.ToString ());
		}

		public void popContext() {
			GesturesContext poppedContext = null;
			GesturesContext bubbledContext = null;

			// On an empty stack both stay null and no callback runs; popping the last context
			// bubbles nothing.
			poppedContext = (contextsStack.Count > 0 ? contextsStack.Pop() : null);
			bubbledContext = (contextsStack.Count > 0 ? contextsStack.Peek() : null);

			if (poppedContext != null) {
				poppedContext.OnPopped(bubbledContext);
			}

			if (bubbledContext != null) {
				bubbledContext.OnBubbled();
			}
			LogFormat ("--->GesturesContextManager popContext popped {0}; bubbled {1}", poppedContext == null ? "null" : poppedContext.ToString (), bubbledContext == null ? "null" : bubbledContext.ToString ());
		}

		public void removeContext(GesturesContext context) {
			GesturesContext removedContext = null;
			GesturesContext bubbledContext = null;

			// Only removing the top context brings a new one up.
			var bubbling = contextsStack.Peek() == context;
			// Remove may take a context from below the top; bubbling is false then, so nothing
			// bubbles and the top stays active.
			removedContext = (contextsStack.Count > 0 ? contextsStack.Remove(context) : null);
			bubbledContext = (bubbling && contextsStack.Count > 0 ? contextsStack.Peek() : null);

			if (removedContext != null) {
				removedContext.OnPopped(bubbledContext);
			}
			if (bubbledContext != null) {
				bubbledContext.OnBubbled();
			}

			LogFormat ("--->GesturesContextManager removeContext, removed: '{0}'; bubbled: '{1}'", removedContext == null ? "null" : removedContext.ToString(), bubbledContext == null ? "null" : bubbledContext.ToString());
		}

		public GesturesContext peekContext() {
			return (contextsStack.Count > 0 ? contextsStack.Peek() : null);
		}

		#region Generic methods

		public T peekContext<T>() where T : GesturesContext {
			return peekContext() as T;
		}

		/// <summary>
		/// Swaps the top without deepening: the old top is popped whatever isStackableWithContext
		/// returns. Replacing the current top with itself does nothing.
		/// </summary>
		public void replaceContext(GesturesContext newContext) {

			var currentContext = (contextsStack.Count > 0 ? contextsStack.Peek() : null);

			if (currentContext == newContext) {
				return;
			}

			newContext.OnPushed ();

			if (currentContext != null) {
				contextsStack.Pop ();
				currentContext.OnPopped (newContext);
			}
			contextsStack.Push (newContext);

			LogFormat ("--->GesturesContextManager replaceContext popped {0}; bubbled {1}", newContext, currentContext == null ? "null" : currentContext.ToString ());
		}

		/// <summary>
		/// Pops every context, top first, each with a null popByContext; nothing bubbles.
		/// </summary>
		public void clearStack() {
			while (contextsStack.Count > 0) {
				contextsStack.Pop().OnPopped(null);
			}
		}

		#endregion
	}
}
