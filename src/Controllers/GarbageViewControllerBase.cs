/*
 * Base for garbage views built from three child pieces: full, broken and flinders. Each piece is
 * picked from the children tagged Garbage Full, Garbage Broken or Garbage Flinders. One random
 * child of that tag stays active, and the others with the tag are turned off. Subclasses define
 * untouched and firstHit; lastButOneHit leaves only flinders showing.
 */
using Lazy;
using System;
using UnityEngine;
using Utils;

namespace Controllers
{
	public abstract class GarbageViewControllerBase : LoggableBehaviour, IGarbageViewController
	{
		public abstract void untouched();
		public abstract void firstHit();
		public virtual void lastButOneHit()
		{
			Full.SetActive(false);
			Broken.SetActive(false);
			Flinders.SetActive(true);
		}
		
		private GameObject getRandomChildWithTag(String tag)
		{
			Transform[] allChildren = this.findChildrenWithTag (tag, true);
			if (allChildren.Length > 0) {
				// Random.Range with int bounds excludes the maximum, so with three tagged children
				// the index is 0, 1 or 2.
				Transform selected = allChildren[UnityEngine.Random.Range(0,allChildren.Length)];
				Array.ForEach(allChildren, (child) => {
					child.gameObject.SetActive(child == selected);
				});
				return selected.gameObject;
			}
			// Null when no child carries the tag.
			return null;
		}
		
		private Lazy.SimpleLazy<GameObject> full;
		private Lazy.SimpleLazy<GameObject> broken;
		private Lazy.SimpleLazy<GameObject> flinders;
		
		protected virtual GameObject Full {
			get {
				if (full == null) {
					full = new Lazy.SimpleLazy<GameObject>(()=>{ return new Lazy.LazyInitializerResult<GameObject>(getRandomChildWithTag("Garbage Full")); });
				}
				return full.Force;
			}
		}
		protected virtual GameObject Broken {
			get {
				if (broken == null) {
					broken = new Lazy.SimpleLazy<GameObject>(()=>{ return new Lazy.LazyInitializerResult<GameObject>(getRandomChildWithTag("Garbage Broken")); });
				}
				return broken.Force;
			}
		}
		protected virtual GameObject Flinders {
			get {
				if (flinders == null) {
					flinders = new Lazy.SimpleLazy<GameObject>(()=>{ return new Lazy.LazyInitializerResult<GameObject>(getRandomChildWithTag("Garbage Flinders")); });
				}
				return flinders.Force;
			}
		}
	}
}
