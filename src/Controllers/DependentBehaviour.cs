/*
 * Injects dependencies into the component at a point chosen by InjectionType. Awake wraps
 * IoCContainer.BuildUp in a lazy action, and Start forces it at once, one frame later, or not at
 * all for Manual, which leaves forcing buildUp to other code. Started and IsDestroyed record
 * lifecycle progress.
 */
using IoC;
using Models;
using System;
using System.Collections;
using UnityEngine;

namespace Controllers
{
	public class DependentBehaviour : LoggableBehaviour 
	{
		protected Lazy.ActionLazy buildUp;

		public InjectionType InjectionType = InjectionType.OnStart;

		protected bool Started{get; private set;}

		protected override void Awake(){
			base.Awake();
			if(Application.isPlaying){
				buildUp = new Lazy.ActionLazy(()=>{
					IoCContainer.BuildUp(this);
				});
			}
		}

		protected override void Start(){
			base.Start();
			Started = true;
			switch(InjectionType){
				case InjectionType.Manual:
				break;

				case InjectionType.OnStart:
				buildUp.force();
				break;

				case InjectionType.OnStartLate:
				StartCoroutine(lateBuildUp());
				break;
			}
		}

		private IEnumerator lateBuildUp(){
			// Waiting one frame lets the Start methods of other objects in the same frame run
			// before injection.
			yield return null;
			buildUp.force();
		}
		
		protected virtual void OnDestroy(){
			IsDestroyed = true;
		}

		public bool IsDestroyed{
			get;
			protected set;
		}
	}
}
