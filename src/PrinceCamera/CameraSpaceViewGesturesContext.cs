/*
 * Passes pan, flick and scale gestures to the injected CameraSpaceView while the space view
 * context is active, attaching handlers in subscribe and detaching the same set in unsubscribe.
 */
using System;

using TouchScript.Gestures;
using TouchScript.Layers;
using UnityEngine;

using Grid;
using Models;
using IoC;
using UnityDI;

using Controllers;
using UIControllers;

namespace PrinceCamera
{
    public class CameraSpaceViewGesturesContext : GesturesContext
    {
        #region Gestures
        public FlickGesture Flick;
        public Controllers.PanGesture   Pan;
        public Controllers.ScaleGesture Scale;
        public TapGesture   Tap;
        #endregion
        
        /// <summary>
        /// Filled by the dependency framework; handlers read it only after the context has
        /// subscribed.
        /// </summary>
        [Dependency]
        public CameraSpaceView SpaceView { private get; set; }
    	
    	protected override void Awake()
    	{
    		base.Awake();

			IoCContainer.RegisterInstance<CameraSpaceViewGesturesContext>(this);
		}
		
		/// <summary>
		/// Every handler attached here is detached in unsubscribe, so no handler fires while the
		/// context is inactive.
		/// </summary>
		protected override void subscribe()
		{
			base.subscribe();

			Flick.Flicked            += flickedHandler;
			Pan.Transformed          += pannedHandler;
            Pan.TransformCompleted   += panCompletedHandler;
            Scale.Transformed        += scaleHandler;
			Tap.Tapped               += tappedHandler;
		}

		protected override void unsubscribe()
		{
			base.unsubscribe();

			Flick.Flicked            -= flickedHandler;
			Pan.Transformed          -= pannedHandler;
            Pan.TransformCompleted   -= panCompletedHandler;
            Scale.Transformed        -= scaleHandler;
			Tap.Tapped               -= tappedHandler;
		}
		

		void scaleHandler (object sender, EventArgs e)
        {
            SpaceView.scaleHandler(Scale);
        }

        void panCompletedHandler(object sender, System.EventArgs e)
        {
            SpaceView.panCompletedHandler(Pan);
        }

        void pannedHandler(object sender, System.EventArgs e)
        {
            SpaceView.pannedHandler(Pan);
        }

        void flickedHandler(object sender, System.EventArgs e)
        {
            SpaceView.flickedHandler(Flick);
        }

		private void tappedHandler(object sender, EventArgs e)
		{
		}
    }
}
