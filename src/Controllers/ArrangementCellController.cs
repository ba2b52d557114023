/*
 * Preview cell for one grid spot: recolours its fill and border sprites to show free or occupied,
 * and shows or hides its game object.
 */
using UnityEngine;

namespace Controllers {
	public class ArrangementCellController: MonoBehaviour {
		public SpriteRenderer Fill;
		public SpriteRenderer Border;
		public Color FreeFill;
		public Color FreeBorder;
		public Color OccupiedFill;
		public Color OccupiedBorder;
		/// <summary>
		/// Write-only: each assignment repaints both sprites, and the flag itself is not stored.
		/// </summary>
		public bool Occupied {
			set {
				if (value) {
					Fill.color = OccupiedFill;
					Border.color = OccupiedBorder;
				}
				else {
					Fill.color = FreeFill;
					Border.color = FreeBorder;
				}
			}
		}
		public void display () {
			gameObject.SetActive (true);
		}
		public void hide () {
			gameObject.SetActive (false);
		}
	}
}
