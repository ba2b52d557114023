/*
 * Queues a request enumerator together with an action to run when it is done.
 */
using System;
using System.Collections;

public interface IRequestQueue {
	void enqueue(IEnumerator request, Action onDone);
}
