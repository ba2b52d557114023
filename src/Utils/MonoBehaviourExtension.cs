using UnityEngine;

namespace Utils
{
	/// <summary>
	/// Invoke and InvokeRepeating that first cancel an invoke of the same method, so only one is pending.
	/// </summary>
	public static class MonoBehaviourExtension
	{
		public static void InvokeUnique(this MonoBehaviour behaviour, string methodName, float time)
		{
			behaviour.CancelInvoke(methodName);
			behaviour.Invoke(methodName, time);
		}

		public static void InvokeRepeatingUnique(this MonoBehaviour behaviour, string methodName, float time, float repeatRate)
		{
			behaviour.CancelInvoke(methodName);
			behaviour.InvokeRepeating(methodName, time, repeatRate);
		}
	}
}
