// Stand-in for the app's Android activity with the studio's lifecycle-listener hook: activity results go to every listener added.
using System.Collections.Generic;
using UnityEngine;

namespace com.unity3d.player
{
	public class UnityPlayerActivity
	{
		readonly List<AndroidJavaProxy> lifecycleListeners = new List<AndroidJavaProxy>();

		public void addLifecycleListener(AndroidJavaProxy listener)
		{
			lifecycleListeners.Add(listener);
		}

		internal void deliverActivityResult(int requestCode, int resultCode, android.content.Intent data)
		{
			foreach (AndroidJavaProxy listener in lifecycleListeners.ToArray())
				listener.Invoke("onActivityResult", new object[] { requestCode, resultCode, data });
		}
	}
}
