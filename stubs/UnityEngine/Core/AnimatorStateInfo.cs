// Stand-in for UnityEngine.AnimatorStateInfo: the name hashes and time of an Animator's current state.
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal int m_Name;
		internal float m_NormalizedTime;

		public int shortNameHash { get { return m_Name; } }
		public float normalizedTime { get { return m_NormalizedTime; } }
	}
}
