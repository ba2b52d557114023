/*
 * Runs the action on the first force call only; done is set after the action returns, so an action
 * that throws runs again on the next force.
 */
using System;

namespace Lazy {
	public class ActionLazy {
		private Action action;

		private bool done;

		public ActionLazy(Action action)
		{
			this.action = action;
		}

		public void force()
		{
			if (!done) {
				action();
				done = true;
			}
		}
	}
}
