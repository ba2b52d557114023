/*
 * Base contract of a placed game object: its model, interactor and stardust controller, whether it
 * is destroyed or visible, its screen rect, set-up from a kind or a PObj source, placing in a grid
 * cell, and destruction.
 */
using Models;
using proto.model;
using UnityEngine;

namespace Controllers
{
	public interface IAbstractObjectController
	{
		IAbstractObjectModel Model { get; }

		IObjectInteractor Interactor { get; set; }

		IObjectStardustController StardustController { get; set; }

		bool IsDestroyed { get; }

		bool IsRendererVisible { get; }

		Rect ScreenRect { get; }

		Transform transform { get; }

		GameObject gameObject { get; }

		void initialize(string kind, string kindToDisplay = null);

		void initialize(PObj source, bool inactive = false, string kindToDisplay = null);

		void place(Transform location, Grid.GridCell cell);

		void destroy();

		void allResourceIncomesEmited();
	}
}
