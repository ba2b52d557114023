// Stand-in for UnityEngine.Animator: a store of parameters and a current state, stepping an AnimatorController's
// transitions and StateMachineBehaviours once a frame (or on Update); nothing is animated.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		static readonly List<Animator> all = new List<Animator>();
		static uint[] crcTable;

		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed = 1f;
		readonly Dictionary<int, float> floats = new Dictionary<int, float>();
		readonly Dictionary<int, int> ints = new Dictionary<int, int>();
		readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
		readonly HashSet<int> triggers = new HashSet<int>();
		readonly Dictionary<AnimatorController.State, StateMachineBehaviour[]> behaviours = new Dictionary<AnimatorController.State, StateMachineBehaviour[]>();
		[NonSerialized] AnimatorController.State current;
		[NonSerialized] int currentHash;
		[NonSerialized] float normalizedTime;
		[NonSerialized] bool pendingPlay;
		[NonSerialized] int pendingHash;
		[NonSerialized] float pendingTime;
		[NonSerialized] bool wasActive;

		public Animator()
		{
			all.Add(this);
		}

		public static int StringToHash(string name)
		{
			if (crcTable == null)
			{
				uint[] table = new uint[256];
				for (uint i = 0; i < 256; i++)
				{
					uint c = i;
					for (int k = 0; k < 8; k++)
						c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					table[i] = c;
				}
				crcTable = table;
			}
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
				crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
			return (int)(crc ^ 0xFFFFFFFFu);
		}

		AnimatorController controller
		{
			get { return runtimeAnimatorController as AnimatorController; }
		}

		public void SetTrigger(int id) { triggers.Add(id); }
		public void ResetTrigger(int id) { triggers.Remove(id); }
		public void SetBool(int id, bool value) { bools[id] = value; }
		public bool GetBool(string name) { return GetBool(StringToHash(name)); }
		/// <summary>
		/// An unknown id reads as false with no warning here, while Unity logs that the parameter
		/// does not exist.
		/// </summary>
		public bool GetBool(int id) { bool v; return bools.TryGetValue(id, out v) && v; }
		public void SetInteger(int id, int value) { ints[id] = value; }
		public void SetFloat(int id, float value) { floats[id] = value; }
		public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
		/// <summary>
		/// An unknown id reads as 0 silently here, while Unity warns as it does for bools.
		/// </summary>
		public float GetFloat(int id) { float v; return floats.TryGetValue(id, out v) ? v : 0f; }

		/// <summary>
		/// The layer argument is ignored, as this stub keeps a single state machine.
		/// </summary>
		public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			if (controller != null && controller.FindState(stateNameHash) == null)
			{
				Debug.LogWarning("Animator.GotoState: State could not be found");
				return;
			}
			pendingPlay = true;
			pendingHash = stateNameHash;
			pendingTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
		}

		public void SetTime(double time)
		{
			float length = current == null ? 1f : current.length;
			normalizedTime = length > 0f ? (float)time / length : 0f;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			// layerIndex is ignored, since this stub has only one layer.
			return Info(current);
		}

		AnimatorStateInfo Info(AnimatorController.State state)
		{
			AnimatorStateInfo info = new AnimatorStateInfo();
			if (state != null)
			{
				info.m_Name = state.nameHash;
			}
			else
			{
				info.m_Name = currentHash;
			}
			info.m_NormalizedTime = normalizedTime;
			return info;
		}

		StateMachineBehaviour[] BehavioursOf(AnimatorController.State state)
		{
			StateMachineBehaviour[] result;
			if (!behaviours.TryGetValue(state, out result))
			{
				result = new StateMachineBehaviour[state.behaviours.Count];
				for (int i = 0; i < result.Length; i++)
					result[i] = Instantiate(state.behaviours[i]);
				behaviours[state] = result;
			}
			return result;
		}

		void Enter(AnimatorController.State state, float time)
		{
			current = state;
			currentHash = state == null ? pendingHash : state.nameHash;
			normalizedTime = time;
			if (state == null)
				return;
			foreach (StateMachineBehaviour b in BehavioursOf(state))
			{
				try { b.OnStateEnter(this, Info(state), 0); }
				catch (Exception e) { Debug.LogException(e, this); }
			}
		}

		void Exit()
		{
			if (current == null)
				return;
			AnimatorController.State state = current;
			foreach (StateMachineBehaviour b in BehavioursOf(state))
			{
				try { b.OnStateExit(this, Info(state), 0); }
				catch (Exception e) { Debug.LogException(e, this); }
			}
		}

		bool Ready(AnimatorController.Transition t)
		{
			if (t.hasExitTime && normalizedTime < t.exitTime)
				return false;
			if (t.parameter == null)
				return true;
			int hash = StringToHash(t.parameter);
			if (triggers.Contains(hash))
				return true;
			bool value;
			return bools.TryGetValue(hash, out value) && value == t.value && (t.from != null || t.to != current);
		}

		public void Update(float deltaTime)
		{
			AnimatorController c = controller;
			if (c != null && current == null && c.defaultState != null && !pendingPlay)
				Enter(c.defaultState, 0f);
			if (pendingPlay)
			{
				pendingPlay = false;
				Exit();
				Enter(c == null ? null : c.FindState(pendingHash), pendingTime);
			}
			else if (c != null)
			{
				foreach (AnimatorController.Transition t in c.transitions)
				{
					if ((t.from == null || t.from == current) && t.to != null && Ready(t))
					{
						if (t.parameter != null)
							triggers.Remove(StringToHash(t.parameter));
						Exit();
						// The switch is instant here, while a Unity transition can blend over its
						// duration with both states running.
						Enter(t.to, 0f);
						break;
					}
				}
			}
			float length = current == null ? 1f : current.length;
			float multiplier = current == null ? 1f : current.speed * (current.speedParameter == null ? 1f : GetFloat(current.speedParameter));
			normalizedTime += length > 0f ? deltaTime * speed * multiplier / length : 0f;
			if (current == null)
				return;
			AnimatorController.State state = current;
			foreach (StateMachineBehaviour b in BehavioursOf(state))
			{
				try { b.OnStateUpdate(this, Info(state), 0); }
				catch (Exception e) { Debug.LogException(e, this); }
			}
		}

		internal static void UpdateAll(float deltaTime)
		{
			all.RemoveAll(a => a.destroyed);
			foreach (Animator a in all.ToArray())
			{
				bool active = a.go != null && !a.go.constructing && a.isActiveAndEnabled;
				if (active && !a.wasActive && a.current != null && a.controller != null)
				{
					a.current = null;
					a.normalizedTime = 0f;
				}
				a.wasActive = active;
				if (active && !a.destroyed)
					a.Update(deltaTime);
			}
		}

		internal static void ResetAll()
		{
			all.Clear();
		}
	}
}
