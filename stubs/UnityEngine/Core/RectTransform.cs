// Stand-in for UnityEngine.RectTransform: a Transform with anchors, pivot and size inside its parent's rect.
namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		public enum Axis
		{
			Horizontal = 0,
			Vertical = 1
		}

		Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
		Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
		Vector2 m_SizeDelta = new Vector2(100f, 100f);
		Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

		public Vector2 anchorMin
		{
			get { return m_AnchorMin; }
			set { Vector2 p = anchoredPosition; m_AnchorMin = value; anchoredPosition = p; }
		}

		public Vector2 anchorMax
		{
			get { return m_AnchorMax; }
			set { Vector2 p = anchoredPosition; m_AnchorMax = value; anchoredPosition = p; }
		}

		public Vector2 pivot
		{
			get { return m_Pivot; }
			set { Vector2 p = anchoredPosition; m_Pivot = value; anchoredPosition = p; }
		}

		public Vector2 sizeDelta
		{
			get { return m_SizeDelta; }
			set { Vector2 p = anchoredPosition; m_SizeDelta = value; anchoredPosition = p; }
		}

		Rect ParentRect()
		{
			RectTransform parentRect = parentT as RectTransform;
			return parentRect == null ? new Rect(0f, 0f, 0f, 0f) : parentRect.rect;
		}

		Vector2 AnchorReference()
		{
			Rect p = ParentRect();
			Vector2 anchor = new Vector2(m_AnchorMin.x + (m_AnchorMax.x - m_AnchorMin.x) * m_Pivot.x, m_AnchorMin.y + (m_AnchorMax.y - m_AnchorMin.y) * m_Pivot.y);
			return p.position + Vector2.Scale(p.size, anchor);
		}

		public Vector2 anchoredPosition
		{
			get { Vector3 l = localPosition; return new Vector2(l.x, l.y) - AnchorReference(); }
			set { Vector2 r = AnchorReference() + value; localPosition = new Vector3(r.x, r.y, localPosition.z); }
		}

		Vector2 Size()
		{
			Vector2 p = ParentRect().size;
			return new Vector2(m_SizeDelta.x + p.x * (m_AnchorMax.x - m_AnchorMin.x), m_SizeDelta.y + p.y * (m_AnchorMax.y - m_AnchorMin.y));
		}

		public Rect rect
		{
			get
			{
				Vector2 size = Size();
				return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
			}
		}

		public Vector2 offsetMin
		{
			get { return anchoredPosition - Vector2.Scale(m_SizeDelta, m_Pivot); }
			set
			{
				Vector2 offset = value - offsetMin;
				sizeDelta = m_SizeDelta - offset;
				anchoredPosition += Vector2.Scale(offset, Vector2.one - m_Pivot);
			}
		}

		public Vector2 offsetMax
		{
			get { return anchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - m_Pivot); }
			set
			{
				Vector2 offset = value - offsetMax;
				sizeDelta = m_SizeDelta + offset;
				anchoredPosition += Vector2.Scale(offset, m_Pivot);
			}
		}

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			Vector2 parentSize = ParentRect().size;
			Vector2 delta = m_SizeDelta;
			int i = (int)axis;
			delta[i] = size - parentSize[i] * (m_AnchorMax[i] - m_AnchorMin[i]);
			sizeDelta = delta;
		}

		/// <summary>
		/// A null or shorter-than-four array throws here; Unity logs an error and returns instead.
		/// </summary>
		public void GetLocalCorners(Vector3[] fourCornersArray)
		{
			Rect r = rect;
			fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0f);
			fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0f);
			fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0f);
			fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0f);
		}

		public void GetWorldCorners(Vector3[] fourCornersArray)
		{
			GetLocalCorners(fourCornersArray);
			for (int i = 0; i < 4; i++)
				fourCornersArray[i] = TransformPoint(fourCornersArray[i]);
		}
	}
}
