// Stand-in for UnityEngine.Camera: projection between the world, the viewport and the screen.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public bool useOcclusionCulling = true;

		public static Camera main
		{
			get
			{
				foreach (Camera camera in FindObjectsOfType<Camera>())
					if (camera.enabled && camera.CompareTag("MainCamera"))
						return camera;
				return null;
			}
		}

		public int pixelWidth { get { return (int)(rect.width * Screen.width); } }
		public int pixelHeight { get { return (int)(rect.height * Screen.height); } }
		/// <summary>
		/// This is read-only and always the pixel ratio here; in Unity, aspect can also be set to
		/// override that ratio.
		/// </summary>
		public float aspect { get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; } }

		float halfHeightAt(float depth)
		{
			return orthographic ? orthographicSize : Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad) * depth;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfHeight = halfHeightAt(local.z);
			if (halfHeight == 0f)
				return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3(0.5f + local.x / (2f * halfHeight * aspect), 0.5f + local.y / (2f * halfHeight), local.z);
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			return new Vector3((rect.x + position.x * rect.width) * Screen.width, (rect.y + position.y * rect.height) * Screen.height, position.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3((position.x / Screen.width - rect.x) / rect.width, (position.y / Screen.height - rect.y) / rect.height, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return ViewportToScreenPoint(WorldToViewportPoint(position));
		}

		public Ray ViewportPointToRay(Vector3 position)
		{
			float halfHeight = halfHeightAt(1f);
			Vector3 offset = new Vector3((position.x - 0.5f) * 2f * halfHeight * aspect, (position.y - 0.5f) * 2f * halfHeight, 0f);
			if (orthographic)
				return new Ray(transform.position + transform.rotation * (offset + Vector3.forward * nearClipPlane), transform.rotation * Vector3.forward);
			Vector3 direction = transform.rotation * (offset + Vector3.forward);
			return new Ray(transform.position + direction * nearClipPlane, direction);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return ViewportPointToRay(ScreenToViewportPoint(position));
		}
	}
}
