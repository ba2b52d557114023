/*
 * Groups the mutable bookkeeping for one message emitter: a coroutine handle, a last-message
 * timestamp and a counter.
 */
using UnityEngine;

namespace Controllers {
	class ObjectControllerMessageEmitData {
		public Coroutine CleanTrackCoroutine;
		public float LastMessageTimestamp;
		public int Counter;
	}
}
