/*
 * Switches a Spine UI skeleton to the animation whose name matches the current language. A name
 * template has its placeholder replaced by the language short name, and the first matching
 * animation becomes the starting animation and is posed at time zero. Update does this once, after
 * track 0's time becomes nonzero, and then disables the component.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using Lazy;
using System;

namespace Controllers {
	public class LocalizableSkeletonGraphic : MonoBehaviour {
		public SkeletonGraphic skeletonGraphic;
		public string replacingLanguageSubstring;
		public string formattedAnimationName;

		LazyDependency<LocalizationController> _localizationController = new LazyDependency<LocalizationController>();

		protected LocalizationController localizationController {
			get {
				return _localizationController.Force;
			}
		}

		public void refresh() {
			string language = localizationController.LanguageShortName.ToLower();
			// Example: template "intro_LANG" with placeholder "LANG" and short name "ru" gives
			// "intro_ru". The replacement is case-sensitive, but the result and the animation
			// names are compared in lower case.
			string animName = formattedAnimationName.Replace(replacingLanguageSubstring, language).ToLower();
			ExposedList<Spine.Animation> animations = skeletonGraphic.SkeletonData.Animations.FindAll(new Predicate<Spine.Animation> ((Spine.Animation a) => a.Name.ToLower() == animName));

			if (animations.Count > 1) {
				Debug.LogWarningFormat("Multiple spine animations found for name:'{0}'; count:'{1}'", animName, animations.Count);
			}

			if (animations.Count >= 1) {
				Spine.Animation anim = animations.Items[0];
				skeletonGraphic.startingAnimation = anim.Name;

				skeletonGraphic.Skeleton.SetToSetupPose();
				skeletonGraphic.Skeleton.PoseWithAnimation(skeletonGraphic.startingAnimation, 0f, skeletonGraphic.startingLoop);
			} else {
				Debug.LogWarningFormat("Not found spine animations for name:'{0}'", animName);
			}
		}

		void Update() {
			var trackEntry = skeletonGraphic.AnimationState.GetCurrent(0);
			// since value is 0 on the second frame 
			if (trackEntry.Time != 0) {
				// we update skeleton to be ready on the third frame
				refresh();
				enabled = false;
			}
		}

	}
}
