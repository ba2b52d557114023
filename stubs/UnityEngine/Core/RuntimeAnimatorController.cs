// Stand-in for UnityEngine.RuntimeAnimatorController: the asset an Animator plays.
namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
	}
}
