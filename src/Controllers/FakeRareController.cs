/*
 * Drives an Animator to start or stop a bounce and turns the object toward the main camera on
 * Start. As an ICameraLooker, it always asks to look and reports its destroyed state.
 */
using IoC;
using Models;
using UnityEngine;
using Utils;

namespace Controllers
{
	[RequireComponent(typeof(Animator))]
	public class FakeRareController : AbstractObjectController<FakeRareModel>, ICameraLooker
	{
		public static int BounceParam = Animator.StringToHash("Bounce");
		public static int ChangedParam = Animator.StringToHash("Changed");

		protected override void Start(){
			base.Start();
			lookAtCamera();
		}

		public void lookAtCamera(){
			transform.LookAt(Camera.main.transform.position);
		}

		public bool Bounce{
			set{
				// The Animator is looked up on every set, and the Changed trigger fires even if
				// the Bounce value is unchanged.
				Animator animator = GetComponentInChildren<Animator>();
				animator.SetBool(BounceParam, value);
				animator.SetTrigger(ChangedParam);
			}
		}

		#region ICameraLooker implementation

		public bool ShouldLook{
			get{
				return true;
			}
		}

		bool ICameraLooker.IsDestroyed{
			get{
				return IsDestroyed;
			}
		}

		#endregion
	}
}
