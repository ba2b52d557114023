// Stand-in for UnityEngine.AndroidJavaProxy: a C# object handed to Java as an interface; the Java side's calls come in through Invoke, by method name.
namespace UnityEngine
{
	public class AndroidJavaProxy
	{
		internal readonly string javaInterfaceName;

		public AndroidJavaProxy(string javaInterface)
		{
			javaInterfaceName = javaInterface;
		}

		public virtual AndroidJavaObject Invoke(string methodName, object[] args)
		{
			return AndroidJavaObject.Wrap(AndroidJavaObject.Invoke(GetType(), this, methodName, args));
		}
	}
}
