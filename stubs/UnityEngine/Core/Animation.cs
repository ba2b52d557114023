// Stand-in for Unity's legacy Animation and AnimationState as plain holders of clip states.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationState
	{
		public string name;
		public float speed = 1f;
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		[System.NonSerialized] readonly List<AnimationState> states = new List<AnimationState>();
		public string clip;

		public AnimationState this[string name]
		{
			get { return states.Find(s => s.name == name); }
		}

		public bool Play()
		{
			return Play(clip ?? "Default");
		}

		/// <summary>
		/// A missing clip adds a state and returns true here; Unity returns false.
		/// </summary>
		public bool Play(string animation)
		{
			if (this[animation] == null)
				states.Add(new AnimationState { name = animation });
			return true;
		}

		public IEnumerator GetEnumerator()
		{
			return states.ToArray().GetEnumerator();
		}
	}
}
