/*
 * Runs queued request coroutines one at a time, calling each one's callback after it ends and then
 * starting the next. sending is true while a coroutine is running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using IoC;

public class PrinceRequestQueue : Controllers.LoggableBehaviour, IRequestQueue {
	private Queue<KeyValuePair<IEnumerator, Action>> requests = new Queue<KeyValuePair<IEnumerator, Action>>();
	private bool sending;

	void OnEnable() {
		IoCContainer.RegisterInstance<IRequestQueue>(this);
	}

	public void enqueue(IEnumerator request, Action onDone) {
		requests.Enqueue(new KeyValuePair<IEnumerator, Action>(request, onDone));
		if (!sending) {
			sendNext();
		}
	}

	private void sendNext() {
		sending = requests.Count > 0;
		if (sending) {
			StartCoroutine(send(requests.Dequeue()));
		}
	}

	private IEnumerator send(KeyValuePair<IEnumerator, Action> request) {
		yield return request.Key;
		try {
			request.Value();
		} finally {
			// The finally block starts the next request even when a callback throws, so the queue
			// never stalls.
			sendNext();
		}
	}
}
