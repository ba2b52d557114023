/*
 * Holds one cell offset around an object and the count of resource heaps placed at it.
 */
using Controllers;
using Events;
using Models;
using UnityEngine;
using UIControllers.FallingResourceHeap;
using UIControllers;
using proto.model;
using Lazy;
using IoC;
using Grid;
using Utils;

namespace Controllers {
	public class ResourceHeapCellOffset {
		public int x;
		public int y;
		/// <summary>
		/// Starts at 0, which NextResourceHeapCellOffset treats as free.
		/// </summary>
		public int heapsCount;
		public ResourceHeapCellOffset(int x, int y) {
			this.x = x;
			this.y = y;
			this.heapsCount = 0;
		}
	}
}
