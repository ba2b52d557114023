// Stand-in for UnityEngine.RaycastHit: what Physics reports about a ray hitting a collider.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; set; }
		public float distance { get; set; }

		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}
}
