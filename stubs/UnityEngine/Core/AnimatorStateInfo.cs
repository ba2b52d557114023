// Stand-in for UnityEngine.AnimatorStateInfo: the name hashes and time of an Animator's current state.
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal int m_FullPath;
		internal int m_Name;
		internal float m_NormalizedTime;
		internal float m_Length;
		internal float m_Speed;
		internal bool m_Loop;

		public int fullPathHash { get { return m_FullPath; } }
		public int nameHash { get { return m_FullPath; } }
		public int shortNameHash { get { return m_Name; } }
		public float normalizedTime { get { return m_NormalizedTime; } }
		public float length { get { return m_Length; } }
		public float speed { get { return m_Speed; } }
		public bool loop { get { return m_Loop; } }

		public bool IsName(string name)
		{
			int hash = Animator.StringToHash(name);
			return hash == m_Name || hash == m_FullPath;
		}
	}
}
