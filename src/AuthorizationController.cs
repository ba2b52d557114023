/*
 * Handles login and account conflicts against a social network session. authorize clears the
 * stored session id, logs in to the network saved in settings, and sends an authorization request
 * with a locale, the network's prefixed uid and its token. authorizeHandler stores the returned
 * session id, reloads game data and raises onAuthorized, and isAuthorized only checks that this id
 * is set. mergeAccounts either sends a conflict-resolve request or falls back to authorize.
 * initiateAccountConflictResolving turns the local user model and a conflicting account's summary
 * into two ConflictAccountSummary values for AccountConflictController.
 */
using UnityEngine;

using IoC;
using Lazy;
using Models;
using proto;
using Controllers;

/// <summary>
/// Raw data of a conflicting account, as passed to initiateAccountConflictResolving; level is
/// 1-based and is used to look up experience thresholds there.
/// </summary>
public struct AuthorizationAccountSummary
{
	public string uid;
	public int level;
	public int experience;
	public int coins;
	public int gold;
	public double lastVisitTime;

	public AuthorizationAccountSummary(string uid, int level, int experience, int coins, int gold, double lastVisitTime)
	{
		this.uid = uid;
		this.level = level;
		this.experience = experience;
		this.coins = coins;
		this.gold = gold;
		this.lastVisitTime = lastVisitTime;
	}
}


/// <summary>
/// Registers itself in the IoC container on Awake so other code can resolve it and call authorize
/// or authorizeHandler.
/// </summary>
public class AuthorizationController : LoggableBehaviour
{
	/// <summary>
	/// Each dependency is resolved on first use through its Force property, so nothing is looked up
	/// before a getter below is read.
	/// </summary>
	LazyDependency<UserController> _UserController = new LazyDependency<UserController>();	
	LazyDependency<ISocialNetworksManager> _socialNetworksManager = new LazyDependency<ISocialNetworksManager>();	
	LazyDependency<GameDataController> _gameDataController = new LazyDependency<GameDataController>();	
	LazyDependency<ISettingsManager> _settingsManager = new LazyDependency<ISettingsManager>();
	LazyDependency<ModelsDirectory> _modelsDirectory = new LazyDependency<ModelsDirectory>(true);
	LazyDependency<AccountConflictController> _accountConflictController = new LazyDependency<AccountConflictController>();
	LazyDependency<LocalizationController> _localizationController = new LazyDependency<LocalizationController>();
	
	protected UserController                UserController              { get { return _UserController.Force; } }  
	protected ISocialNetworksManager        socialNetworksManager       { get { return _socialNetworksManager.Force; } }   
	protected GameDataController            gameDataController          { get { return _gameDataController.Force; } }   
	protected ISettingsManager              settingsManager             { get { return _settingsManager.Force; } }   
	protected ModelsDirectory               modelsDirectory             { get { return _modelsDirectory.Force; } }
	protected AccountConflictController     accountConflictController   { get { return _accountConflictController.Force; } }
	protected LocalizationController     localizationController   { get { return _localizationController.Force; } }
	
	public proto.model.PMarketType marketType;

	/// <summary>
	/// Raised by authorizeHandler after the session id is stored and game data loading has been
	/// started; it is skipped when nobody has subscribed.
	/// </summary>
	public event AuthorizedHandler onAuthorized;

	protected override void Awake()
	{
		base.Awake();

		IoCContainer.RegisterInstance<AuthorizationController>(this);
	}

	// authorize user
	public void authorize()
	{
		// Clearing the session id first makes isAuthorized return false until authorizeHandler
		// stores a new one.
		PrinceGameUrlFactory.instance.sid = null;

		SettingsModel settings = settingsManager.getSettings();
		// Only a network name saved in settings triggers a login; with none saved, the already
		// active service supplies the uid and token.
		if(!string.IsNullOrEmpty(settings.activeSocialNetwork))
		{
			socialNetworksManager.login(settings.activeSocialNetwork);
		}

		// Builds a locale from one short name in lower and upper case, for example "ru" becomes
		// "ru_RU".
		string locale = string.Format("{0}_{1}", 
		                              localizationController.LanguageShortName.ToLower(), 
		                              localizationController.LanguageShortName.ToUpper());

		ISocialNetworkService service = socialNetworksManager.activeSocialNetworkService;
		new AuthorizationRequest().run(locale, service.prefixedUid, service.token);
    }
    
    public void mergeAccounts(string preferedUid = null)
    {
    	ISocialNetworkService service = socialNetworksManager.activeSocialNetworkService;
    	// When the service cannot merge accounts, the merge falls back to a plain authorization.
    	if(!service.availableMergeAccounts)
    	{
    		authorize();
    		return;
    	}
    	
		// A null preferedUid is passed through unchanged to the request.
		new AccountConflictResolveRequest().run(service.prefixedUid, service.token, preferedUid);
    }
    
    public void initiateAccountConflictResolving(AuthorizationAccountSummary authConflictingAccount)
    {
    	// Level lookups treat Levels as 0-based and user levels as 1-based, so every level used
    	// here must lie between 1 and Levels.Count.
    	UserModel userModel = UserController.Model;
    	// Level 3 reads entries 2 and 3 as the current and next thresholds; the top level, with no
    	// next entry, reads its own threshold as both.
    	LevelModel level    = modelsDirectory.Levels[userModel.Level - 1];
		LevelModel nextLevel= modelsDirectory.Levels.Count > userModel.Level ? modelsDirectory.Levels[userModel.Level] : level;
		// The local account is given a null social network id, while the conflicting one below
		// gets the active network's id.
		ConflictAccountSummary currentAccount = new ConflictAccountSummary(userModel.Id, null, userModel.Level, userModel.Experience, 
		                                                                   level.Experience, nextLevel.Experience, 
		                                                                   userModel.Coins.Amount, userModel.Gold.Amount, userModel.LastVisitTime);
		
		// The level variables are reused for the conflicting account, so its thresholds come from
		// its own level and not from the local user's.
		level     = modelsDirectory.Levels[authConflictingAccount.level - 1];
		nextLevel = modelsDirectory.Levels.Count > authConflictingAccount.level ? modelsDirectory.Levels[authConflictingAccount.level] : level;
		ConflictAccountSummary conflictingAccount = new ConflictAccountSummary(authConflictingAccount.uid, 
		                                                                       socialNetworksManager.activeSocialNetwork.id, 
		                                                                       authConflictingAccount.level, 
		                                                                       authConflictingAccount.experience, 
		                                                                       level.Experience, 
		                                                                       nextLevel.Experience, 
		                                                                       authConflictingAccount.coins, 
		                                                                       authConflictingAccount.gold, 
		                                                                       authConflictingAccount.lastVisitTime);
		
		accountConflictController.initiateResolving(currentAccount, conflictingAccount);
    }

	/// <summary>
	/// Stores the session id before loading game data, so isAuthorized already returns true while
	/// loading starts and when onAuthorized handlers run.
	/// </summary>
	public void authorizeHandler(string sid)
	{
		PrinceGameUrlFactory.instance.sid = sid;
		
		gameDataController.loadGameData(true);

		if(onAuthorized != null)
		{
			onAuthorized();
		}
	}
	
	/// <summary>
	/// Authorization state is nothing more than a non-null session id on the URL factory.
	/// </summary>
	public bool isAuthorized()
	{
		return PrinceGameUrlFactory.instance.sid != null;
	}
	
	public delegate void AuthorizedHandler();
}
