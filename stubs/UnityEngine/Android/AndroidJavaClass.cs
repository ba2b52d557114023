// Stand-in for UnityEngine.AndroidJavaClass: the static side of a Java class, here the C# stand-in class of the same full name.
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(FindClass(className), null)
		{
		}
	}
}
