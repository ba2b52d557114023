/*
 * Positions a character: place stores the position, parents the transform under the object of that
 * position's location, then lets the grid cell at X, Y apply itself to the transform.
 */
using UnityEngine;

using Events;
using Models;
using IoC;
using Lazy;
using Grid;
using UnityDI;

namespace Controllers
{
	public class CharacterController : WithUIStackController
	{
		LazyDependency<WorldController> _worldController = new LazyDependency<WorldController>();
		LazyDependency<IGrid>           _grid            = new LazyDependency<IGrid>               ();
		
		protected WorldController worldController { get { return _worldController.Force; } }
		protected IGrid           grid           { get { return _grid.Force; } }

		#region fields
		protected Position position;
		#endregion
				
		public void place(Position position)
		{
			this.position = position;
			
			// Passing false keeps the transform's local values instead of its world position, so
			// the grid cell then sets placement relative to the location.
			transform.SetParent(worldController.getLocation(position.Location).transform, false);
			grid[position.X, position.Y].apply(transform);
		}
	}
}
