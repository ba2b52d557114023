using Controllers;
using UnityEngine;

namespace UIControllers
{
	/// <summary>
	/// Base behviour for item draging.
	/// </summary>
	public class DraggableItemUIController : DependentBehaviour 
	{
		new private Animation animation;
		protected override void Awake()
		{
			base.Awake();
			animation = GetComponent<Animation>();
		}

		public DraggableItemHintUIController Hint;

		/// <summary>
		/// Inflate this instance.
		/// Call when bank inited or when previous item dragged.
		/// </summary>
		public virtual void inflate()
		{
			gameObject.SetActive(true);
			animation.Play();
		}
		
		/// <summary>
		/// Blows down this instance.
		/// Call when item dragged (outside of bank).
		/// </summary>
		public virtual void blowDown()
		{
			gameObject.SetActive(false);
		}

		/// <summary>
		/// Handle an item drag.
		/// Must be overrided by derived classes.
		/// </summary>
		public virtual void dragged()
		{}
		
		/// <summary>
		/// Handle an item tap.
		/// Unused for now.
		/// </summary>
		public virtual void tapped()
		{}
		
		/// <summary>
		/// Applies to every clip. Before Awake, or with no Animation component, it does nothing.
		/// </summary>
		public float AnimationSpeed
		{
			set
			{
				if (animation != null)
				{
					foreach (AnimationState animationState in animation)
					{
						animationState.speed = value;
					}
				}
			}
		}
	}
}
