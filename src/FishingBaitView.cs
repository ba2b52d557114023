/*
 * A bait's view model, a serializable click event that passes it on, and the view that draws it:
 * setting viewModel loads the icon and toggles the selection border, lock overlays, scale and
 * counter, while a click or hint request reads back the stored model.
 */
using System;
using Controllers;
using Lazy;
using UIControllers;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public struct FishingBaitViewModel
{
    public string craftKind;
    
    public bool isSelected;
    
    public bool isLocked;

    public string icon;

    public string counter;

    public Color counterColor;
    
    /// <summary>
    /// Identity is craftKind alone, so models differing only in selection, lock or counter compare
    /// equal.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (!(obj is FishingBaitViewModel))
        {
            return false;
        }

        var instance = (FishingBaitViewModel) obj;
        return instance.craftKind == craftKind;
    }

    /// <summary>
    /// Mutates the instance it is called on and returns a copy, which lets callers derive a
    /// selected or deselected model inline.
    /// </summary>
    public FishingBaitViewModel updateIsSelected(bool isSelected)
    {
        this.isSelected = isSelected;
        return this;
    }
}

[Serializable]
public class FishingBaitOnClick : UnityEvent<FishingBaitViewModel>
{

}

public class FishingBaitView : LoggableBehaviour
{
    public Image icon;

    public GameObject border;

    public GameObject locked;
    public GameObject unlocked;
    public GameObject lockk;
    
    public Text counter;

    public FishingBaitOnClick onClick;
    
    private FishingBaitViewModel _viewModel;

    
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

    public virtual FishingBaitViewModel viewModel
    {
        get
        {
            return _viewModel;
        }
        set
        {
            _viewModel = value;
            spritesLoader.LoadSpriteToImageAsync(value.icon, icon);
            border.SetActive(value.isSelected);
            
            locked.SetActive(value.isLocked);
            lockk.SetActive(value.isLocked);
            unlocked.SetActive(!value.isLocked);
            // A selected bait is drawn 10% larger.
            transform.localScale = value.isSelected ? Vector2.one * 1.1f : Vector2.one;
            // A null or empty counter hides the label.
            counter.gameObject.SetActive(!String.IsNullOrEmpty(value.counter));
            counter.text = value.counter;
            counter.color = value.counterColor;
        }
    }

    public void onButtonClick()
    {
        onClick.Invoke(_viewModel);
    }

    public void showHint()
    {
        var key = viewModel.icon;

        // Description text is the icon name plus _desc, so icon worm gives worm_desc; the same
        // icon name is the hint key.
        hintsBank.CommonHintA.Description.text = key + "_desc";
        hintsBank.CommonHintA.show(icon.rectTransform, key);
    }
}
