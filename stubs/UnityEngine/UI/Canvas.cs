// Stand-in for UnityEngine.Canvas: the root of a UI tree.
namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
	}
}
