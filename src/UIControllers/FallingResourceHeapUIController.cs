/*
 * Animates a heap dropping from the top of an object's bounds down and over to its resting point,
 * then hands it to the income behaviour. place builds the trajectory and sets the timing;
 * FixedUpdate advances along it each physics step and, at the end, clears the trajectory and calls
 * income.
 */
using Controllers;

using UnityEngine;
using Utils;

namespace UIControllers
{
	public class FallingResourceHeapUIController : ResourceHeapUIController
	{
		protected IFallingResourceHeapTrajectory fallingTrajectory;
		protected float						  fallingStartTime;
		protected float						  timeFactor;

		protected override Vector3 PointToPlaceAt {
			get {
				return this.fallingTrajectory.StartPosition;
			}
		}

		protected virtual Vector3 PointToFallTo {
			get {
				return base.PointToPlaceAt;
			}
		}

		protected void FixedUpdate ()
		{
			if (this.fallingTrajectory != null && this.fallingTrajectory != null)
			{
				float normalizedTime = Mathf.Clamp01(this.timeFactor * (Time.time - this.fallingStartTime));
				// Eases by 1 − √(1 − t): t = 0.75 maps to 0.5, so the motion starts slow and
				// speeds up near the end.
				transform.position = this.fallingTrajectory.calculate(1 - Mathf.Sqrt(1 - normalizedTime));
				this.lookAtCamera();

				// Clearing the trajectory before income stops later FixedUpdate calls from moving
				// the heap or calling income again.
				if (normalizedTime == 1) {
					this.fallingTrajectory = null;
					this.incomeBehaviour.income(this);
				}
			}
		}

        public override void place (IAbstractObjectController objectController) {
			this.initialize(objectController);

			Transform objectBoundsTransform = objectController.transform.findFirstChildWithTag("Object Bounds");
			// Requires at least one MeshFilter under the bounds object, inactive ones included;
			// the first one found supplies the bounds.
			MeshFilter objectMeshFilter = objectBoundsTransform.GetComponentsInChildren <MeshFilter>(true)[0];
			
			Bounds objectBounds = objectMeshFilter.mesh.bounds;
			Vector3 objectBoundsDownPoint = objectBoundsTransform.TransformPoint(new Vector3(
				objectBounds.center.x, 
				objectBounds.center.y - objectBounds.extents.y, 
				objectBounds.center.z
			));
			Vector3 objectBoundsUpPoint   = objectBoundsTransform.TransformPoint(new Vector3(
				objectBounds.center.x, 
				objectBounds.center.y + objectBounds.extents.y, 
				objectBounds.center.z
			));

			Vector3 pointToFallTo = this.PointToFallTo;

			this.fallingTrajectory = new EllipticFallingResourceHeapTrajectory(objectBoundsDownPoint, objectBoundsUpPoint - objectBoundsDownPoint, pointToFallTo - objectBoundsDownPoint);
			// Duration is Length / 4.5 seconds, so a path of Length 9 takes 2 seconds to reach
			// normalizedTime 1.
			this.timeFactor        = 4.5f / this.fallingTrajectory.Length;
			this.fallingStartTime  = Time.time; 
		}
	}
}
