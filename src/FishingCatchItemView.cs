/*
 * A catch entry's view model of icon and amount, and the view that draws it, loading the icon
 * sprite asynchronously and showing a hint keyed by the icon on request.
 */
using Controllers;
using Lazy;
using Models;
using UIControllers;
using UnityEngine.UI;

public struct FishingCatchItemViewModel
{
    public string icon;

    public string amount;

    public FishingCatchItemViewModel(string icon, string amount)
    {
        this.icon = icon;
        this.amount = amount;
    }
}

public class FishingCatchItemView : LoggableBehaviour
{
    public Image icon;
    public Text amount;

    private FishingCatchItemViewModel _viewModel;

    private LazyDependency<SpritesLoader>
        _spritesLoader = new LazyDependency<SpritesLoader>();

    protected SpritesLoader spritesLoader
    {
        get { return _spritesLoader.Force; }
    }

    private LazyDependency<HintsBank>
        _hintsBank = new LazyDependency<HintsBank>();

    protected HintsBank hintsBank
    {
        get { return _hintsBank.Force; }
    }
    
    public FishingCatchItemViewModel viewModel
    {
        get
        {
            return _viewModel;
        }
        set
        {
            _viewModel = value;

            // The icon is turned into its few-kind resource name before loading, while showHint
            // keys on the raw icon.
            spritesLoader.LoadSpriteToImageAsync(
                ResourcesFactory.getResourceFewKind(value.icon), icon
            );

            // A null or empty amount hides the label.
            amount.gameObject.SetActive(!string.IsNullOrEmpty(value.amount));
            amount.text = value.amount;
        }
    }


    public void showHint()
    {
        var key = viewModel.icon;

        // The hint description is the icon name with _desc appended.
        hintsBank.CommonHintA.Description.text = key + "_desc";
        hintsBank.CommonHintA.show(icon.rectTransform, key);
    }
}
