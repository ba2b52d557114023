// Stand-in for UnityEngine.UI.AspectRatioFitter: holds how a rect keeps its aspect ratio.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class AspectRatioFitter : UIBehaviour
	{
		public enum AspectMode { None, WidthControlsHeight, HeightControlsWidth }

		[SerializeField] AspectMode m_AspectMode = AspectMode.None;

		public AspectMode aspectMode { get { return m_AspectMode; } set { m_AspectMode = value; } }
	}
}
