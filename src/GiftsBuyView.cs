/*
 * Dialog offering to buy more gift sends. display fills in the amount text, loads the price icon
 * sprite and sets the price text. It keeps the model so the buy button can report its uid through
 * onBuy.
 */
using UIControllers;
using Controllers;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public struct GiftsBuyViewModel {
    public string uid;
    public string amount;
    public string priceIcon;
    public string priceAmount;

    public GiftsBuyViewModel(string uid, string amount, string priceIcon, string priceAmount) {
        this.uid = uid;
        this.amount = amount;
        this.priceIcon = priceIcon;
        this.priceAmount = priceAmount;
    }
}

[System.Serializable]
public class GiftsOnBuy : UnityEvent<string> {}

public class GiftsBuyView : AbstractDialogViewController<GiftsBuyViewModel> {
    private GiftsBuyViewModel viewModel;
    public Text amountText;
    public Image priceIconImage;
    public Text priceAmountText;
    public GiftsOnBuy onBuy;
    private Lazy.LazyDependency<SpritesLoader> _spritesLoader = new Lazy.LazyDependency<SpritesLoader>(false);
    protected SpritesLoader spritesLoader { get { return _spritesLoader.Force; } }

    public override void display(GiftsBuyViewModel viewModel) {
        base.display(viewModel);
        // Stored so onBuyButtonClick can pass on the recipient uid that GiftsController.onSendGift
        // put into the model.
        this.viewModel = viewModel;
        amountText.text = viewModel.amount;
        spritesLoader.LoadSpriteToImage(viewModel.priceIcon, priceIconImage);
        priceAmountText.text = viewModel.priceAmount;
    }

    public void onBuyButtonClick() {
        onBuy.Invoke(viewModel.uid);
    }
}
