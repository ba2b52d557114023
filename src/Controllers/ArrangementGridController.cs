/*
 * Shows a placement-preview grid of cells over a location and marks each covered grid spot free or
 * occupied. Call display before place: display grows the reused cell pool and records the size,
 * and place positions the first X*Y cells and hides any extras.
 */
using UnityEngine;
using System.Collections.Generic;
using Grid;
using Utils;
using UnityDI;
using Models;
using IoC;

namespace Controllers {
	public class ArrangementGridController : DependentBehaviour {
		[Dependency]
		public IGrid Grid { private get; set; }
		[Dependency]
		public WorldController WorldController { private get; set; }
		Size size;
		List<ArrangementCellController> arrangementCells;
		public ArrangementCellController ArrangementCellPrototype;
		protected override void Awake() {
			base.Awake();
			IoC.IoCContainer.RegisterInstance(this);
			arrangementCells = new List<ArrangementCellController> ();
		}
		public void display(Size size) {
			gameObject.SetActive (true);
			// The pool only grows, based on the previous size; e.g. the first display(2x3) gives
			// diff 0-6 = -6, creating six cells.
			int diff = this.size.X * this.size.Y - size.X * size.Y;
			if (diff < 0) {
				for (int i = diff; i < 0; i++) {
					ArrangementCellController cell = Instantiate(ArrangementCellPrototype);
					cell.transform.SetParent (transform, false);
					arrangementCells.Add (cell);
				}
			}
			this.size = size;
			ComponentExtension.setLayerForAllChildGameObjects<Renderer>(this, 23, true);
		}
		public void hide() {
			gameObject.SetActive (false);
		}
		public void place(Position position) {
			LocationController location = WorldController.getLocation(position.Location);
			transform.SetParent (location.transform, false);
			for (int i = 0; i < size.X; i++) {
				for (int j = 0; j < size.Y; j++) {
					// Row-major indexing; in a 2x3 footprint, spot (1,2) uses cell 5.
					ArrangementCellController c = arrangementCells [i * size.Y + j];
					Grid [position.X + i, position.Y + j].apply (c.transform);
					c.display();
					// A locked location marks every cell occupied.
					c.Occupied = location.Model.Locked || location.isCellOccupied(position.X + i, position.Y + j);
				}
			}
			// Hides leftover cells from earlier, larger footprints.
			for (int i = size.X * size.Y; i < arrangementCells.Count; i++) {
				arrangementCells [i].hide();
			}
		}
	}
}
