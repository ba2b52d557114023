using IoC;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace UIControllers
{
	/// <summary>
	/// Show hint how to use.
	/// </summary>
	public class DraggableItemHintUIController : MonoBehaviour 
	{
		private bool visible;
		
		public Image Icon;
		
		new private Animation animation;
		private void Awake()
		{
			animation = GetComponent<Animation>();
		}
		
		/// <summary>
		/// Meant for an animation event. It hides the hint at the end of a play only when it was
		/// not made permanently Visible.
		/// </summary>
		public void hintComplete()
		{
			if (!visible)
			{
				gameObject.SetActive(false);
			}
		}
		
		public bool Visible
		{
			get
			{
				return visible;
			}
			set
			{
				visible = value;
				gameObject.SetActive(value);	
			}
		}

		/// <summary>
		/// Need when we don't need show hint permanently.
		/// Each display call start animation with STOPPING on last frame until hintCompleted.
		/// </summary>
		public void display()
		{
			// Activation does not set visible, so hintComplete will hide the hint again.
			gameObject.SetActive(true);
			animation.Play("draggable.items.item.hint.animation");
		}
		
		public float Rotation
		{
			set
			{
				// The icon counter-rotates so it stays upright while the hint rotates.
				transform.localRotation = Quaternion.Euler(0, 0, value);
				if (Icon != null)
				{
					//Keep images from moving.
					Icon.transform.localRotation = Quaternion.Euler(0, 0, -value);
				}
			}
		}
	}
}
