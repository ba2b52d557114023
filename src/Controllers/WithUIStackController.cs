/*
 * Base behaviour for world objects that own a stack of UI panels. Only the top panel is shown:
 * pushUI hides the current top but keeps it, and popUI hides the top and shows the one below
 * again. Panels are obtained through the prototype's Clone, and the clone is what gets shown and
 * stacked. The class also works out the object's screen rectangle from child meshes tagged "Object
 * Bounds" and finds its icon container. On destroy it hides every remaining panel that is not
 * already destroyed.
 */
using System.Collections.Generic;
using UIControllers;
using UnityEngine;
using Utils;
using System;

namespace Controllers
{
	public class WithUIStackController : DependentBehaviour, IWithUIStack
	{
		protected Stack<IAbstractObjectUIController> UIStack;

		protected override void Awake () {
			base.Awake ();
			// The stack is created in Awake, so every stack method needs Awake to have run.
			UIStack = new Stack<IAbstractObjectUIController>();
			Loggable = false;
		}

		public T pushUI<T>(T UIControllerPrototype) where T : class, IAbstractObjectUIController
		{
			if (this.UIStack.Count > 0) {
				// The previous top is only hidden and stays on the stack for popUI to show again.
				this.UIStack.Peek ().hide(false);
			}

			// The cast uses as, so a clone that is not a T gives null and the show call below
			// fails.
			var UIController = UIControllerPrototype.Clone as T;
			UIController.show(this);

			this.UIStack.Push(UIController);
			return UIController;
		}
			
		public void replaceUI(IAbstractObjectUIController UIControllerPrototype) {
            Log("WithUIStackController replaceUI");
			if (UIStack.Count > 0)
			{
				// The top panel is dropped and hidden, so the stack depth stays the same. On an
				// empty stack this simply pushes.
				UIStack.Pop().hide();
			}
			IAbstractObjectUIController UIController = UIControllerPrototype.Clone;
			UIController.show(this);
			UIStack.Push(UIController);
		}

		public IAbstractObjectUIController popUI()
		{
            Log("WithUIStackController popUI");
			var theTop = UIStack.Count > 0 ? UIStack.Pop() : null;
			if (theTop != null) {
				theTop.hide();
			}
			// After popping, the new top is shown again, which undoes the hide done by pushUI.
			var nowTheTop = UIStack.Count > 0 ? UIStack.Peek() : null;
			if ( nowTheTop != null) {
				nowTheTop.show(this);
			}
            return theTop;
		}

        public T popUI<T>() where T : class, IAbstractObjectUIController
		{
            Log("WithUIStackController popUI");
            // Pops only when the top panel is a T. Otherwise it returns null and leaves the stack
            // untouched.
            return (UIStack.Count > 0 && (UIStack.Peek() is T)) ? popUI() as T : null;
        }

		public IAbstractObjectUIController peekUI()
		{
            Log("WithUIStackController peekUI");
			return UIStack.Count > 0 ? UIStack.Peek() : null;
		}

        public T peekUI<T>() where T : class, IAbstractObjectUIController
        {
            Log("WithUIStackController peekUI");
            return UIStack.Count > 0 ? UIStack.Peek() as T : null;
        }

        public bool hasUI()
        {
            return UIStack.Count > 0;
        }

        public bool hasUI<T>()
        {
            // Searches the whole stack, not just the top.
            return Array.Find(UIStack.ToArray(), ui => ui is T) != null;
        }


        public void clearUIStack()
		{
			while (UIStack.Count > 0)
			{
				var objectUIController = UIStack.Pop ();
				objectUIController.hide();
			}
		}


        protected Rect getMeshScreenRect(MeshFilter meshFilter)
        {
            var mesh = meshFilter.mesh;
            // Bounds start at opposite extremes so the first vertex sets both corners.
            var min = new Vector2(float.MaxValue, float.MaxValue);
            var max = new Vector2(float.MinValue, float.MinValue);
            for (var i = 0; i < mesh.vertexCount; i++) {
                // Each vertex goes from local space to world space to screen pixels through the
                // main camera.
                Vector2 point = Camera.main.WorldToScreenPoint(meshFilter.transform.TransformPoint(mesh.vertices[i]));
                min = Vector2.Min(min, point);
                max = Vector2.Max(max, point);
            }
            return Rect.MinMaxRect(min.x, min.y, max.x, max.y);
        }

		public virtual Rect ScreenRect {
			get {
                var meshFilters = this.findChildrenWithTag<MeshFilter>("Object Bounds", false);
                // Starts from an inverted rectangle so the first union yields that mesh's
                // rectangle. With no tagged meshes this inverted rectangle is returned unchanged.
                Rect rect = Rect.MinMaxRect(float.MaxValue, float.MaxValue, float.MinValue, float.MinValue);
                for (int i = 0; i < meshFilters.Length; i++)
                {
                    var meshRect = getMeshScreenRect(meshFilters[i]);
                    rect = rect.union(meshRect);
                }
                return rect;
			}
		}

        public virtual Transform IconContainer
        {
            get {
                return this.findFirstChildWithTag("Object Icon", true);
            }
        }

        protected override Color DefaultLogColor
        {
            get
            {
                return Color.magenta;
            }
        }

        public void RemoveAllUIByType(Type removeType)
        {

            List<IAbstractObjectUIController> objectUIControllerList = new List<IAbstractObjectUIController>();
            while (UIStack.Count > 0)
            {
                var objectUIController = UIStack.Pop();
                var objectType = objectUIController.GetType();

                // Only an exact type match is removed and hidden. Subclasses of removeType stay on
                // the stack.
                if (!(objectType.Equals(removeType)))
                {
                    objectUIControllerList.Add(objectUIController);
                }
                else
                {
                    objectUIController.hide();
                }

            }

            // Popping stored the kept panels top first, so pushing them back in reverse restores
            // their original order.
            for (int i = objectUIControllerList.Count - 1; i >= 0; i--)
            {
                UIStack.Push(objectUIControllerList[i]); ;
            }

            IAbstractObjectUIController upperObjectUIController = peekUI();
            if (upperObjectUIController != null)
            {
                // The surviving top's game object is reactivated, because a removed panel may have
                // been covering it.
                upperObjectUIController.transform.gameObject.SetActive(true);
            }
        }

        override protected void OnDestroy()
        {
            base.OnDestroy();
            while (UIStack.Count > 0)
            {
                var objectUIController = UIStack.Pop();
                // Panels that are DependentBehaviours already destroyed are skipped. Only live
                // ones are hidden.
                if (!((objectUIController is DependentBehaviour) && ((DependentBehaviour)objectUIController).IsDestroyed))
                {
                    objectUIController.hide();
                }
            }
        }
    }
}
