/*
 * Shows a dragged item's icon that follows a pan gesture. display loads the icon, activates the
 * object and subscribes to the gesture's move and completion events. Completion calls hide, which
 * deactivates the object and unsubscribes. hide uses the gesture stored by display, so it needs a
 * display first.
 */
using Controllers;
using IoC;
using Lazy;
using TouchScript.Gestures;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace UIControllers
{
	/// <summary>
	/// Show item icon when it's draggind.
	/// Always on top.
	/// </summary>
	public class CursorUIController : DependentBehaviour
	{
		private Image image;
		private RectTransform rectTransform;
		private ScreenTransformGesture pan;

		protected override void Awake()
		{
			base.Awake();
			IoCContainer.RegisterInstance<CursorUIController>(this);
			image = GetComponent<Image>();
			rectTransform = transform as RectTransform;
			// Starts hidden until display is called.
			gameObject.SetActive(false);
			SpriteLoader = new LazyDependency<SpritesLoader>();
		}

		private void align()
		{
			//Vertical offset.
			rectTransform.position = new Vector2(pan.ScreenPosition.x, pan.ScreenPosition.y + image.rectTransform.sizeDelta.y / 2);
		}

		private LazyDependency<SpritesLoader> SpriteLoader;
		public void display(ScreenTransformGesture pan, string icon)
		{
			SpriteLoader.Force.LoadSpriteToImageAsync(icon, image, true);
			gameObject.SetActive(true);
			this.pan = pan;
			pan.Transformed += HandlePanned;
			pan.TransformCompleted += HandlePanCompleted;
			align();
		}

		public void hide()
		{
			gameObject.SetActive(false);
			pan.Transformed -= HandlePanned;
			pan.TransformCompleted -= HandlePanCompleted;
		}

		void HandlePanned(object sender, System.EventArgs e)
		{
			align();
		}

		void HandlePanCompleted(object sender, System.EventArgs e)
		{
			hide();
		}
	}
}
