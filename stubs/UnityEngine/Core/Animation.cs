// Stand-in for Unity's legacy Animation and AnimationState as plain holders of clip states.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationState
	{
		public string name;
		public float speed = 1f;
		public float time;
		public float length;
		public bool enabled;
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		[System.NonSerialized] readonly List<AnimationState> states = new List<AnimationState>();
		public string clip;

		public bool isPlaying
		{
			get { return states.Exists(s => s.enabled); }
		}

		public AnimationState this[string name]
		{
			get { return states.Find(s => s.name == name); }
		}

		public void AddClip(string name, float length)
		{
			states.Add(new AnimationState { name = name, length = length });
		}

		public bool Play()
		{
			return Play(clip ?? "Default");
		}

		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				state = new AnimationState { name = animation };
				states.Add(state);
			}
			foreach (AnimationState s in states)
				s.enabled = s == state;
			state.time = 0f;
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in states)
				s.enabled = false;
		}

		public IEnumerator GetEnumerator()
		{
			return states.ToArray().GetEnumerator();
		}
	}
}
