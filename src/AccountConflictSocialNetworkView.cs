/*
 * Displays which network an account belongs to. Assigning viewModel loads the icon sprite by name
 * through SpritesLoader and sets the label text.
 */
using Controllers;
using Lazy;
using UnityEngine;
using UnityEngine.UI;

public struct AccountConflictSocialNetworkViewModel {
	public string icon;
	public string label;

	public AccountConflictSocialNetworkViewModel(string icon, string label) {
		this.icon = icon;
		this.label = label;
	}
}

public class AccountConflictSocialNetworkView : LoggableBehaviour {
	public Image iconImage;
	public Text labelText;

	private LazyDependency<SpritesLoader> _spritesLoader = new LazyDependency<SpritesLoader>();
	protected SpritesLoader spritesLoader {
		get {
			return _spritesLoader.Force;
		}
	}
	
	public AccountConflictSocialNetworkViewModel viewModel {
		set {
			spritesLoader.LoadSpriteToImage(value.icon, iconImage);
			// The label, such as sn_abc or this_device, is written unchanged, with no lookup here.
			labelText.text = value.label;
		}
	}
}
