/*
 * Makes this garbage object's "Leaves" children face the main camera when they are visible, and
 * reports itself as a camera looker that always wants to look.
 */
using UnityEngine;
using Controllers;
using Utils;

namespace Controllers {
	public class BaobabController: GarbageController
		, ICameraLooker
	{
		Transform cameraTransform;
		Transform[] leaves;

		protected override void Awake() {
            base.Awake();
            leaves = ComponentExtension.findChildrenWithTag(transform, "Leaves", false);
			cameraTransform = Camera.main.transform;
		}

		protected override void Start() {
			base.Start();
			lookAtCamera();
		}

		public void lookAtCamera() {
            // Leaves are turned only while some renderer is visible, so hidden baobabs skip the
            // work.
            if (IsRendererVisible) {
                for (int i = 0; i < leaves.Length; i++) {
                    leaves[i].LookAt(cameraTransform.position);
                }
            }
		}
		bool ICameraLooker.IsDestroyed { get { return this.IsDestroyed; } }

		public bool ShouldLook { get { return true; } }
	}
}
