using System;
using System.Collections;
using Controllers;
using Events;
using Models;
using UnityEngine;
using UnityDI;
using IoC;
using Utils;
using Debug = UnityEngine.Debug;
using Event = Events.Event;

namespace UIControllers
{
	public class DialogUIControllerException : Exception
	{
		public DialogUIControllerException(string message) : base(message) {}
	}

    /// <summary>
    /// DialogUIController is a base component for any ui window or dialog.
    /// It should be derived by any dialog-like class.
    /// </summary>
	public abstract class DialogUIControllerBase : DependentBehaviour
	{
        /// <summary>
        /// Change the event behaviour.
        /// </summary>
        public bool ClosableByOutOfBoundsTap = true;

		[Dependency]
		public GesturesContextManager GesturesContextManager
		{
			private get;
			set;
		}
		
		private Canvas _canvas;
		private bool _pushed;
		private Canvas canvas
		{
			get
			{
				if (_canvas == null)
				{	
					_canvas = GetComponentInParent<Canvas>();
				}
				return _canvas;
			}
		}
		
		public EventGroup<DialogEventType, Event> Events;

		[Dependency]
		public DialogsStack DialogStack
		{
			protected get;
			set;
		}

		/// <summary>
		/// Dialogs start hidden. Events are created in Awake, so they exist before the first
		/// display.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();
			this.gameObject.SetActive(false);
			Events = new EventGroup<DialogEventType, Event>();
		}
		 
		/// <summary>
		/// Bounding rect of four world corners. It stays correct under rotation, where corner order
		/// is not min or max.
		/// </summary>
		private Rect rectOfCorners(Vector3[] corners)
		{
			return Rect.MinMaxRect (Mathf.Min(corners[0].x, corners[1].x, corners[2].x, corners[3].x), Mathf.Min(corners[0].y, corners[1].y, corners[2].y, corners[3].y),
			Mathf.Max(corners[0].x, corners[1].x, corners[2].x, corners[3].x), Mathf.Max(corners[0].y, corners[1].y, corners[2].y, corners[3].y));
		}

		/// <summary>
		/// The dialog stays at alpha zero for one frame so the layout can settle. It then enters
		/// the stack, and is scaled down if it overflows the canvas.
		/// </summary>
		private IEnumerator displayCoroutine()
		{
			//this nose is for correctly calc transforms
            UnityEngine.CanvasGroup canvasGroup = getCanvasGroup();
			canvasGroup.alpha = 0;
			yield return null;
			
			DialogStack.push(this);
			_pushed = true;
			canvasGroup.alpha = 1;

		    Vector3[] canvasCorners = new Vector3[4];
			Vector3[] selfCorners = new Vector3[4];
			
			(canvas.transform as RectTransform).GetWorldCorners(canvasCorners);
			(transform as RectTransform).GetWorldCorners(selfCorners);

			Rect canvasRect = rectOfCorners(canvasCorners);
			Rect selfRect = rectOfCorners(selfCorners);

			if (!canvasRect.intersection(selfRect).Equals(selfRect))
			{
				// Scales the dialog down so it fits the canvas. For example, a dialog of
				// height 1200 on a canvas of 900 gets scale 0.75. It is never enlarged.
				transform.localScale = Vector3.one * Mathf.Min(1f, canvasRect.height / selfRect.height, canvasRect.width / selfRect.width);
			}

			Events[DialogEventType.Opened].fire();
		}

        private UnityEngine.CanvasGroup getCanvasGroup()
        {
            UnityEngine.CanvasGroup canvasGroup = GetComponent<UnityEngine.CanvasGroup>();
            if (null == canvasGroup)
            {
                canvasGroup = gameObject.AddComponent<UnityEngine.CanvasGroup>();
            }
            return canvasGroup;
        }

        /// <summary>
        /// Does nothing if the dialog is already shown. StopAllCoroutines cancels any display still
        /// pending from an earlier call.
        /// </summary>
        protected virtual void internalDisplay()
		{
			if (!Displayed)
			{
                buildUp.force();

				GesturesContextManager.pushContext(GesturesContext);
                this.gameObject.SetActive(true);
                StopAllCoroutines();

                StartCoroutine(displayCoroutine());
			}
		}
		
		public virtual void hide()
		{
			if (Displayed)
			{
				// Stopping coroutines before popping matters. A hide within the first frame
				// cancels the coroutine before its push, so pop runs only after a push.
				StopAllCoroutines();
				this.gameObject.SetActive(false);
				GesturesContextManager.removeContext(GesturesContext);

				if (_pushed)
				{
					_pushed = false;
					DialogStack.pop();
				}
				
				Events[DialogEventType.Closed].fire();
			}
		}
		
		public virtual void toggle()
		{
			if (gameObject.activeSelf)
			{
				hide();			
			}
			else
			{
				internalDisplay();
			}
		}
		
		protected virtual GesturesContext GesturesContext
		{
			get
			{
				return IoCContainer.Resolve<DialogGesturesContext>();
			}
		}
		
		public bool Displayed
		{
			get
			{
				return this.gameObject.activeSelf;
			}
		}
		
		/// <summary>
		/// When another dialog is pushed on top, this one is hidden and made unclickable without
		/// leaving the stack.
		/// </summary>
		public virtual void OnBackground()
		{
			Touchable = false;
            this.gameObject.SetActive(false);
		}
		
		public virtual void OnForeground()
		{
			Touchable = true;
			this.gameObject.SetActive(true);
        }

        /// <summary>
        /// Setting true removes the CanvasGroup entirely; setting false adds or reuses one with
        /// raycasts blocked.
        /// </summary>
        protected bool Touchable
        {
            set
            {
                if (value)
                {
                    UnityEngine.CanvasGroup canvasGroup = GetComponent<UnityEngine.CanvasGroup>();
                    if (null != canvasGroup)
                    {
                        Destroy (canvasGroup);
                    }
                }
                else
                {
                    getCanvasGroup().blocksRaycasts = false;
                }
            }
        }
	}
	
	/// <summary>
	/// Basic UI controller of dialog window.
	/// </summary>
	public abstract class DialogUIController : DialogUIControllerBase
	{
		/// <summary>
		/// Call this function to display dialog from other class.
		/// </summary>
		public virtual void display()
		{
			internalDisplay();
		}
		
		/// <summary>
		/// Opens and displays/closes and hides dialog.
		/// </summary>
		public new virtual void toggle()
		{
			if (gameObject.activeSelf)
			{
				hide();			
			}
			else
			{
				display();
			}
		}
	}
}
