using System.Collections.Generic;

/// <summary>
/// The catch panel for the selected bait: its fish, time and the level that unlocks it.
/// </summary>
public struct FishingCatchViewModel
{
	public FishingBaitViewModel bait;
	public List<FishingCatchItemViewModel> items;
	public string time;
	public string level;
	public bool comingSoon;
	public bool displayButton;
}
