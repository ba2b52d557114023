using UnityEngine;

namespace UIControllers
{
	/// <summary>
	/// Destroy game object if it's not a debug build.
	/// Console contains only debug information!
	/// </summary>
	public class DebugUIController : MonoBehaviour
	{
		/// <summary>
		/// Outside debug builds the object is only deactivated, not destroyed.
		/// </summary>
		void Awake()
		{
			if (!Debug.isDebugBuild)
			{
				gameObject.SetActive(false);
			}
		}
	}
}
