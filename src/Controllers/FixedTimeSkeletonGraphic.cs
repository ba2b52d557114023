/*
 * Freezes a Spine SkeletonGraphic at fixedTime of the animation on track 0, both on Start and
 * whenever refresh is called.
 */
using UnityEngine;
using Spine.Unity;

namespace Controllers
{
	public class FixedTimeSkeletonGraphic : MonoBehaviour
	{

		// Use this for initialization
		void Start()
		{
			refresh();
		}

		public void refresh(){
			skeletonGraphic.freeze = true;
			skeletonGraphic.AnimationState.GetCurrent(0).Time = fixedTime;
		}

		public SkeletonGraphic skeletonGraphic;
		public float fixedTime;
	}
}
