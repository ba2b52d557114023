/*
 * Holds the time and price of a speedup countdown and writes them into UI elements when the model
 * is assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using Controllers;
using Lazy;

public struct FishingSpeedupCountdownViewModel
{
	public string time;
	public string priceIcon;
	public string priceAmount;

	public FishingSpeedupCountdownViewModel(string time, string priceIcon, string priceAmount)
	{
		this.time=time;
		this.priceIcon=priceIcon;
		this.priceAmount=priceAmount;
	}
}

public class FishingSpeedupCountdownView : LoggableBehaviour
{
	public Text time;
	public Image priceIcon;
	public Text priceAmount;
	
	private LazyDependency<SpritesLoader> _spritesLoader = new LazyDependency<SpritesLoader>();
	protected SpritesLoader spritesLoader{get{return _spritesLoader.Force;}}
	
	public FishingSpeedupCountdownViewModel viewModel
	{
		set
		{
			time.text = value.time;
			// The price icon loads asynchronously, so the image can update after both texts are
			// set.
			spritesLoader.LoadSpriteToImageAsync(value.priceIcon, priceIcon, true);
			priceAmount.text = value.priceAmount;
		}
	}
}
