/*
 * Lets the player choose between two conflicting accounts. initiateResolving turns each
 * ConflictAccountSummary into a summary view model and shows both in the view. In that model the
 * last visit becomes localized relative text, the network becomes an icon and label, and
 * experience becomes a remaining fraction. Applying an account first asks AuthorizationController
 * to merge into the chosen uid and then closes the dialog; the other two buttons only close it.
 */
using System;
using Controllers;
using IoC;
using Lazy;
using Utils;

/// <summary>
/// Raw data for one side of the conflict. lastVisitTime is a Unix time, and currentLevelExperience
/// and nextLevelExperience bound the experience progress fraction.
/// </summary>
public struct ConflictAccountSummary {
	public string uid;
	public string socialNetworkId;
	public int level;
	public int experience;
	public int currentLevelExperience;
	public int nextLevelExperience;
	public int coins;
	public int gold;
	public double lastVisitTime;

	public ConflictAccountSummary(string uid, string socialNetworkId, int level, int experience, int currentLevelExperience, int nextLevelExperience, int coins, int gold, double lastVisitTime) {
		this.uid = uid;
		this.socialNetworkId = socialNetworkId;
		this.level = level;
		this.experience = experience;
		this.currentLevelExperience = currentLevelExperience;
		this.nextLevelExperience = nextLevelExperience;
		this.coins = coins;
		this.gold = gold;
		this.lastVisitTime = lastVisitTime;
	}
}

public class AccountConflictController : LoggableBehaviour {
	public AccountConflictView view;
	
	private LazyDependency<LocalizationController> _localizationController = new LazyDependency<LocalizationController>();
	protected LocalizationController localizationController {
		get {
			return _localizationController.Force;
		}
	}

	private LazyDependency<TroubleshootingController> _troubleshootingController = new LazyDependency<TroubleshootingController>();
	protected TroubleshootingController troubleshootingController {
		get {
			return _troubleshootingController.Force;
		}
	}

	private LazyDependency<AuthorizationController> _authorizationController = new LazyDependency<AuthorizationController>();
	protected AuthorizationController authorizationController {
		get {
			return _authorizationController.Force;
		}
	}
	
	protected override void Awake() {
		base.Awake();
		// Makes this instance resolvable from the IoC container.
		IoCContainer.RegisterInstance(this);
	}

	private DateTime dateTimeToDate(DateTime dateTime) {
		return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day);
	}
	
	private string getLastVisitDataString(double lastVisitUnixtime) {
		var lastVisit = lastVisitUnixtime.unixtimeToDateTime().toDate();
		var today = DateTime.Today;
		var ts = today.Subtract(lastVisit);
		// Whole days between today and the last visit: 0 gives the today text and 1 gives the
		// yesterday text.
		var days = ts.Days;
		if (days == 0) {
			return localizationController["today"];
		} else if (days == 1) {
			return localizationController["yesterday"];
		}
		// Picks the suffix key from the last two digits. 10 to 19, or an ending of 0 or 5 to 9,
		// gives days_1; an ending of 2 to 4 gives days_2; an ending of 1 keeps days_3. So 22
		// becomes "22" followed by the days_2 and ago texts.
		var tenths = (days % 100) / 10;
		var ones = days % 10;
		var sufix = "days_3";
		if (days > 10 && tenths == 1) {
			sufix = "days_1";
		} else if (ones == 0 || ones >= 5) {
			sufix = "days_1";
		} else if (1 < ones && ones < 5) {
			sufix = "days_2";
		}
		return string.Format("{0} {1} {2}", days, localizationController[sufix], localizationController["ago"]);
	}

	private AccountConflictSummaryViewModel accountSummaryToViewModel(ConflictAccountSummary accountSummary) {
		// An empty socialNetworkId is shown with the gc icon and the this_device label. An id abc
		// gives icon abc and label sn_abc.
		var socialNetworkViewModel = string.IsNullOrEmpty(accountSummary.socialNetworkId) ? new AccountConflictSocialNetworkViewModel("gc", "this_device") : new AccountConflictSocialNetworkViewModel(accountSummary.socialNetworkId, "sn_" + accountSummary.socialNetworkId);
		var coinsViewModel = new AccountConflictCurrencyViewModel("coins", accountSummary.coins);
		var goldViewModel = new AccountConflictCurrencyViewModel("gold", accountSummary.gold);
		// Thresholds of 100 and 200 with experience 150 give (200-150)/(200-100) = 0.5 still to
		// earn. Equal thresholds make the float division yield infinity or NaN instead of
		// throwing.
		var experienceViewModel = new AccountConflictExperienceViewModel(accountSummary.level, accountSummary.experience, accountSummary.nextLevelExperience, ((float) (accountSummary.nextLevelExperience - accountSummary.experience)) / (accountSummary.nextLevelExperience - accountSummary.currentLevelExperience));
		return new AccountConflictSummaryViewModel(accountSummary.uid, socialNetworkViewModel, getLastVisitDataString(accountSummary.lastVisitTime), coinsViewModel, goldViewModel, experienceViewModel);
	}

	public void initiateResolving(ConflictAccountSummary currentAccount, ConflictAccountSummary conflictingAccount) {
		var currentAccountViewModel = accountSummaryToViewModel(currentAccount);
		var conflictingAccountViewModel = accountSummaryToViewModel(conflictingAccount);
		view.display(new AccountConflictViewModel(currentAccountViewModel, conflictingAccountViewModel));
	}

	public void onHavingTroublesClick() {
		view.hide();
		troubleshootingController.sendHavingTroublesEmail();
	}

	public void onApplyAccountClick(AccountConflictSummaryViewModel summaryViewModel) {
		authorizationController.mergeAccounts(summaryViewModel.uid);
		view.hide();
	}

	public void onCloseClick() {
		view.hide();
	}
	
}
