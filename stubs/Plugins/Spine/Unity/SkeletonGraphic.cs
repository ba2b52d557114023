// Stand-in for spine-unity's SkeletonGraphic: a UI skeleton that plays its animations from Update as the engine's time passes; nothing is drawn.
using UnityEngine;

namespace Spine.Unity {
	public class SkeletonGraphic : MonoBehaviour {
		/// <summary>
		/// The animations of the skeleton data asset set in the inspector.
		/// </summary>
		public SkeletonData skeletonData = new SkeletonData();
		public string startingAnimation;
		public bool startingLoop;
		public bool freeze;

		private Skeleton skeleton;
		private AnimationState state;

		public Skeleton Skeleton {
			get { Initialize(); return skeleton; }
		}

		public SkeletonData SkeletonData {
			get { return Skeleton.Data; }
		}

		public AnimationState AnimationState {
			get { Initialize(); return state; }
		}

		public void Initialize () {
			if (skeleton != null) return;
			skeleton = new Skeleton(skeletonData);
			state = new AnimationState(skeletonData);
			if (!string.IsNullOrEmpty(startingAnimation)) {
				state.SetAnimation(0, startingAnimation, startingLoop);
				state.Apply(skeleton);
			}
		}

		void Awake () {
			Initialize();
		}

		void Update () {
			if (freeze) return;
			Initialize();
			state.Update(Time.deltaTime);
			state.Apply(skeleton);
		}
	}
}
