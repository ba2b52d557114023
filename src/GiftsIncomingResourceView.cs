/*
 * Model and view for one resource line of an opened gift. Assigning the model loads the icon
 * sprite by name through SpritesLoader and sets the amount text, such as "x5" from
 * GiftsController.
 */
using Controllers;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public struct GiftsIncomingResourceViewModel {
    public string icon;
    public string amount;

    public GiftsIncomingResourceViewModel(string icon, string amount) {
        this.icon = icon;
        this.amount = amount;
    }
}

public class GiftsIncomingResourceView : LoggableBehaviour {
    public Image iconImage;
    public Text amountText;
    private Lazy.LazyDependency<SpritesLoader> _spritesLoader = new Lazy.LazyDependency<SpritesLoader>(false);
    protected SpritesLoader spritesLoader { get { return _spritesLoader.Force; } }

    public GiftsIncomingResourceViewModel viewModel {
        set {
            spritesLoader.LoadSpriteToImage(value.icon, iconImage);
            amountText.text = value.amount;
        }
    }
}
