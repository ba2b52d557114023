// Stand-in for UnityEngine.EventSystems.RaycastResult: a UI object found under a screen position.
namespace UnityEngine.EventSystems
{
	public struct RaycastResult
	{
		public GameObject gameObject { get; set; }
		public Vector2 screenPosition;
		public int index;
	}
}
