// Stand-in for UnityEngine.Collider: a shape that Physics rays can hit.
namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;

		internal abstract bool Raycast(Ray ray, out float distance);
	}
}
