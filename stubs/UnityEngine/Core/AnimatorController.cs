// Stand-in for an animator controller asset: states holding StateMachineBehaviours, and transitions on a trigger, a bool or exit time.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimatorController : RuntimeAnimatorController
	{
		public sealed class State
		{
			public string name;
			public float length = 1f;
			public float speed = 1f;
			public string speedParameter;
			public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();

			public int nameHash
			{
				get { return Animator.StringToHash(name); }
			}

			public int fullPathHash
			{
				// The full path assumes the layer named Base Layer, because this stub has no other
				// layers or sub-state machines, unlike Unity.
				get { return Animator.StringToHash("Base Layer." + name); }
			}
		}

		public sealed class Transition
		{
			public State from;
			public State to;
			public string parameter;
			public bool value = true;
			public bool hasExitTime;
			public float exitTime = 1f;
		}

		public readonly List<State> states = new List<State>();
		public readonly List<Transition> transitions = new List<Transition>();
		public State defaultState;

		public State AddState(string name, params StateMachineBehaviour[] behaviours)
		{
			State state = new State { name = name };
			state.behaviours.AddRange(behaviours);
			states.Add(state);
			if (defaultState == null)
				defaultState = state;
			return state;
		}

		public State FindState(int hash)
		{
			return states.Find(s => s.nameHash == hash || s.fullPathHash == hash);
		}

		public State FindState(string name)
		{
			return states.Find(s => s.name == name);
		}

		public Transition AddTransition(string from, string to, string parameter, bool value = true)
		{
			Transition transition = new Transition { from = from == null ? null : FindState(from), to = FindState(to), parameter = parameter, value = value };
			transitions.Add(transition);
			return transition;
		}

		public Transition AddExitTransition(string from, string to, float exitTime = 1f)
		{
			Transition transition = new Transition { from = FindState(from), to = FindState(to), hasExitTime = true, exitTime = exitTime };
			transitions.Add(transition);
			return transition;
		}
	}
}
