// Stand-in for UnityEngine.AsyncOperation: the progress of a scene load or unload.
using System;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; private set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation = true;

		public event Action<AsyncOperation> completed;

		internal void Complete()
		{
			progress = 1f;
			isDone = true;
			if (completed != null)
				completed(this);
		}
	}
}
