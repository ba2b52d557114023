// Stand-in for UnityEngine.BoxCollider: a box in the object's local space.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override bool Raycast(Ray ray, out float distance)
		{
			Vector3 localOrigin = transform.InverseTransformPoint(ray.origin);
			Vector3 localStep = transform.InverseTransformPoint(ray.origin + ray.direction) - localOrigin;
			float scale = localStep.magnitude;
			distance = 0f;
			if (scale < 1e-8f)
				return false;
			float localDistance;
			if (!new Bounds(center, size).IntersectRay(new Ray(localOrigin, localStep), out localDistance))
				return false;
			distance = localDistance / scale;
			return true;
		}
	}
}
