/*
 * Renders one resource. Setting Resource stores it, writes its amount string into the label and
 * asks the sprites loader to load the sprite for its kind into the icon.
 */
using Controllers;
using Lazy;
using Models;
using UnityEngine;
using UnityEngine.UI;

namespace UIControllers
{
	/// <summary>
	/// Shows one resource as its icon and amount.
	/// </summary>
	public class ResourceRendererUIController : MonoBehaviour
	{
		private LazyDependency<SpritesLoader> _spritesLoader = new LazyDependency<SpritesLoader>();
		protected SpritesLoader spritesLoader { get { return _spritesLoader.Force; } }

		public Image Icon;
		public Text Amount;

		private IResource resource;

		public IResource Resource
		{
			get { return resource; }
			set
			{
				resource = value;
				Amount.text = value.AmountString;
				spritesLoader.LoadSpriteToImageAsync(value.Kind, Icon, true);
			}
		}
	}
}
