/*
 * Displays one currency amount. Assigning viewModel loads the named icon sprite into iconImage
 * through SpritesLoader and writes the amount as text.
 */
using Controllers;
using Lazy;
using UIComponents;
using UnityEngine.UI;

public struct AccountConflictCurrencyViewModel {
	public string icon;
	public int amount;

	public AccountConflictCurrencyViewModel(string icon, int amount) {
		this.icon = icon;
		this.amount = amount;
	}
}

public class AccountConflictCurrencyView : LoggableBehaviour {
	public Image iconImage;
	public Text amountText;

	private LazyDependency<SpritesLoader> _spritesLoader = new LazyDependency<SpritesLoader>();
	protected SpritesLoader spritesLoader {
		get {
			return _spritesLoader.Force;
		}
	}
	
	/// <summary>
	/// Setter only: nothing is stored, so the view cannot report what it shows.
	/// </summary>
	public AccountConflictCurrencyViewModel viewModel {
		set {
			spritesLoader.LoadSpriteToImage(value.icon, iconImage);
			amountText.text = value.amount.ToString();
		}
	}
}
