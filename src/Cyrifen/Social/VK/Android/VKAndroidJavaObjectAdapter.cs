/*
 * Base for the VK wrappers, holding the Java object. adaptee is public so callbacks can set it
 * after construction and other adapters can pass it to Java.
 */
using UnityEngine;

namespace Cyrifen.Social.VK.Android {
	public abstract class VKAndroidJavaObjectAdapter {
		public AndroidJavaObject adaptee;

		protected VKAndroidJavaObjectAdapter() {
		}

		protected VKAndroidJavaObjectAdapter(AndroidJavaObject adaptee) {
			this.adaptee = adaptee;
		}
		
	}
}
