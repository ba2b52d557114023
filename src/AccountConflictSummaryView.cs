/*
 * Holds and displays one account's summary in the conflict dialog. Assigning viewModel stores it,
 * fans its parts out to the social network, currency and experience child views, and sets the last
 * visit text. The stored copy is what AccountConflictSummaryController reads back to learn which
 * uid was applied.
 */
using Controllers;
using Lazy;
using UIComponents;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Values here are already formatted; lastVisitTime is display text, not a timestamp.
/// </summary>
public struct AccountConflictSummaryViewModel {
	public string uid;
	public AccountConflictSocialNetworkViewModel socialNetwork;
	public string lastVisitTime;
	public AccountConflictCurrencyViewModel coins;
	public AccountConflictCurrencyViewModel gold;
	public AccountConflictExperienceViewModel experience;

	public AccountConflictSummaryViewModel(string uid, AccountConflictSocialNetworkViewModel socialNetwork, string lastVisitTime, AccountConflictCurrencyViewModel coins, AccountConflictCurrencyViewModel gold, AccountConflictExperienceViewModel experience) {
		this.uid = uid;
		this.socialNetwork = socialNetwork;
		this.lastVisitTime = lastVisitTime;
		this.coins = coins;
		this.gold = gold;
		this.experience = experience;
	}
}

public class AccountConflictSummaryView : LoggableBehaviour {
	private AccountConflictSummaryViewModel _viewModel;
	public AccountConflictSocialNetworkView socialNetwork;
	public Text lastVisitTimeText;
	public AccountConflictCurrencyView coinsView;
	public AccountConflictCurrencyView goldView;
	public AccountConflictExperienceView experienceView;

	private LazyDependency<SpritesLoader> _spritesLoader = new LazyDependency<SpritesLoader>();
	protected SpritesLoader spritesLoader {
		get {
			return _spritesLoader.Force;
		}
	}
	
	public AccountConflictSummaryViewModel viewModel {
		get {
			// Returns the last assigned model, or the default struct with a null uid if none was
			// set.
			return _viewModel;
		}
		set {
			_viewModel = value;
			socialNetwork.viewModel = value.socialNetwork;
			lastVisitTimeText.text = value.lastVisitTime;
			coinsView.viewModel = value.coins;
			goldView.viewModel = value.gold;
			experienceView.viewModel = value.experience;
		}
	}
}
