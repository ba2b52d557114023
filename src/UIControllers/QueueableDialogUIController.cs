/*
 * A dialog that shows one item at a time, queueing items that arrive while it is shown and showing
 * the next one on each hide.
 */
using System.Collections.Generic;

namespace UIControllers
{
	public abstract class QueueableDialogUIController < TData > : DialogUIController
	{
		private Queue <TData> queue;

		protected override void Awake () {
			base.Awake();

			this.queue = new Queue<TData>();
		}

		protected virtual void turnComes (TData data) {
			base.display();
		}

		public virtual void display (TData data) {
			if (this.Displayed) {
				this.queue.Enqueue(data);
			} else {
				this.turnComes(data);
			}
		}

		public override void hide () {
			base.hide();

			// An empty queue throws InvalidOperationException from Dequeue, which is only logged.
			try {
				this.turnComes(this.queue.Dequeue());
			} catch (System.InvalidOperationException error) {
				this.LogException(error);
			}
		}
	}
}
