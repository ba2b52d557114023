// Stand-in for UnityEngine.Bounds: an axis-aligned box given by centre and extents.
namespace UnityEngine
{
	public struct Bounds
	{
		Vector3 m_Center;
		Vector3 m_Extents;

		public Bounds(Vector3 center, Vector3 size) { m_Center = center; m_Extents = size * 0.5f; }

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 extents { get { return m_Extents; } set { m_Extents = value; } }
		public Vector3 min { get { return m_Center - m_Extents; } }
		public Vector3 max { get { return m_Center + m_Extents; } }

		public bool IntersectRay(Ray ray, out float distance)
		{
			float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
			Vector3 lo = min, hi = max;
			for (int i = 0; i < 3; i++) {
				float o = ray.origin[i], d = ray.direction[i];
				if (Mathf.Abs(d) < 1e-8f) {
					if (o < lo[i] || o > hi[i]) {
						distance = 0f;
						return false;
					}
					continue;
				}
				float t1 = (lo[i] - o) / d, t2 = (hi[i] - o) / d;
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				tMin = Mathf.Max(tMin, t1);
				tMax = Mathf.Min(tMax, t2);
				if (tMin > tMax) {
					distance = 0f;
					return false;
				}
			}
			if (tMax < 0f) {
				distance = 0f;
				return false;
			}
			distance = Mathf.Max(tMin, 0f);
			return true;
		}

		public override string ToString() { return string.Format("Center: {0}, Extents: {1}", m_Center, m_Extents); }
	}
}
