// Stand-in for UnityEngine.Physics: rays tested against the enabled colliders of active objects.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
		{
			var hits = new List<RaycastHit>();
			foreach (Collider collider in Object.FindObjectsOfType<Collider>()) {
				if (!collider.enabled || (layerMask & (1 << collider.gameObject.layer)) == 0)
					continue;
				float distance;
				if (collider.Raycast(ray, out distance) && distance <= maxDistance)
					hits.Add(new RaycastHit { collider = collider, distance = distance, point = ray.GetPoint(distance) });
			}
			return hits.ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (RaycastHit hit in RaycastAll(ray, maxDistance, layerMask)) {
				if (!found || hit.distance < hitInfo.distance) {
					hitInfo = hit;
					found = true;
				}
			}
			return found;
		}
	}
}
