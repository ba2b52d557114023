// Stand-in for UnityEngine.UI.GridLayoutGroup: a grid layout holding its constraint.
namespace UnityEngine.UI
{
	public class GridLayoutGroup : LayoutGroup
	{
		public enum Constraint { Flexible = 0, FixedColumnCount = 1, FixedRowCount = 2 }

		[SerializeField] Constraint m_Constraint = Constraint.Flexible;
		[SerializeField] int m_ConstraintCount = 2;

		/// <summary>
		/// Unlike Unity, setting this marks no layout dirty.
		/// </summary>
		public Constraint constraint { get { return m_Constraint; } set { m_Constraint = value; } }
		public int constraintCount { get { return m_ConstraintCount; } set { m_ConstraintCount = Mathf.Max(1, value); } }
	}
}
