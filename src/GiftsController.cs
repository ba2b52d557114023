/*
 * Links the gifts and friends repositories to the gifts views. Repository events drop the cached
 * tab view models and refresh the gifts button. The incoming and send tab models are built lazily
 * and kept in nullable fields until dropped. UI callbacks cover tab switching, accepting and
 * sending gifts, buying more sends and social login. Event subscriptions made in OnEnable are
 * removed in OnDisable.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using IoC;

using Controllers;
using UIControllers;
using Models;

using System;

public class GiftsController : LoggableBehaviour {
    /// <summary>
    /// Null means the tab model is rebuilt from the repositories the next time the tab is shown.
    /// </summary>
    private GiftsIncomingViewModel? incomingCache;
    private GiftsSendViewModel? sendCache;
    private GiftsTabsViewModel incomingTabsViewModel = new GiftsTabsViewModel(sendPressed: false, incomingPressed: true, chestsPressed: false);
    private GiftsTabsViewModel sendTabsViewModel = new GiftsTabsViewModel(sendPressed: true, incomingPressed: false, chestsPressed: false);
    public GiftsView view;
    public GiftsButtonView buttonView;
    public GiftsBuyView buyView;
    private Lazy.LazyDependency<LocalizationController> _localizationController = new Lazy.LazyDependency<LocalizationController>(false);
    private Lazy.LazyDependency<IFriendsRepository> _friendsRepository = new Lazy.LazyDependency<IFriendsRepository>(false);
    private Lazy.LazyDependency<IGiftsRepository> _giftsRepository = new Lazy.LazyDependency<IGiftsRepository>(false);
    private Lazy.LazyDependency<ISocialNetworksManager> _socialNetworksManager = new Lazy.LazyDependency<ISocialNetworksManager>(false);
    /// <summary>
    /// These two may resolve to null. refreshButtonView checks the mailbox for null.
    /// </summary>
    private Lazy.LazyDependency<UserController> _userController = new Lazy.LazyDependency<UserController>(canBeNull: true);
    private Lazy.LazyDependency<MailboxController> _mailboxController = new Lazy.LazyDependency<MailboxController>(canBeNull: true);

    protected LocalizationController localizationController { get { return _localizationController.Force; } }
    protected IFriendsRepository friendsRepository { get { return _friendsRepository.Force; } }
    protected IGiftsRepository giftsRepository { get { return _giftsRepository.Force; } }
    protected ISocialNetworksManager socialNetworksManager { get { return _socialNetworksManager.Force; } }
    protected UserController userController { get { return _userController.Force; } }
    protected MailboxController mailboxController { get { return _mailboxController.Force; } }

    void OnEnable() {
        IoCContainer.RegisterInstance<GiftsController>(this);
        giftsRepository.OnInitialized += GiftsRepository_OnInitialized;
        giftsRepository.OnNewGift += GiftsRepository_OnNewGift;
        giftsRepository.OnGiftAccepted += GiftsRepository_OnGiftAccepted;
        giftsRepository.OnSendLimitReset += GiftsRepository_OnSendLimitReset;
    }

    void OnDisable() {
        giftsRepository.OnInitialized -= GiftsRepository_OnInitialized;
        giftsRepository.OnNewGift -= GiftsRepository_OnNewGift;
        giftsRepository.OnGiftAccepted -= GiftsRepository_OnGiftAccepted;
        giftsRepository.OnSendLimitReset -= GiftsRepository_OnSendLimitReset;
    }

    /// <summary>
    /// Rebuilds the send tab at once only when it is visible. Otherwise it is rebuilt on the next
    /// display.
    /// </summary>
    private void GiftsRepository_OnSendLimitReset() {
        invalidateSendCache();
        if (view.sendView.isDisplayed) {
            displaySendTab();
        }
    }

    private void GiftsRepository_OnInitialized() {
        invalidateCaches();
        refreshButtonView();
    }

    private void GiftsRepository_OnNewGift() {
        invalidateIncomingCache();
        refreshButtonView();
    }
    
    /// <summary>
    /// Updates the accepted gift's row in place while the incoming tab is open, then credits its
    /// resources to the user.
    /// </summary>
    private void GiftsRepository_OnGiftAccepted(Gift gift) {
        if (view.incomingView.isDisplayed) {
            view.incomingView.getGiftView(gift.id).viewModel = giftToViewModel(gift);
        }
        userController.income(gift.resources, false, false);
        invalidateIncomingCache();
        refreshButtonView();
    }

    /// <summary>
    /// The button is visible only when a mailbox exists and is Idle. The badge shows while any
    /// gifts are waiting.
    /// </summary>
    private void refreshButtonView() {
        buttonView.viewModel = new GiftsButtonViewModel(
            mailboxController != null && mailboxController.Model.State == BuildingState.Idle,
            giftsRepository.getGifts().Count > 0);
    }

    private void invalidateIncomingCache() {
        incomingCache = null;
    }

    private void invalidateSendCache() {
        sendCache = null;
    }

    private void invalidateCaches() {
        invalidateIncomingCache();
        invalidateSendCache();
    }

    private GiftsRecipientViewModel friendToRecipientViewModel(Friend friend) {
        return new GiftsRecipientViewModel(friend.uid, friend.lastName + " " + friend.firstName, friend.avatarUrl);
    }

    /// <summary>
    /// Example with sendLimit 5 and sentCount 2: i = 0 and 1 are active, and each item is inserted
    /// at the front, so the list reads three inactive then two active. The label's __COUNT__
    /// becomes "2/5". Recipients exclude the big friend and friends already returned by
    /// getRecipients.
    /// </summary>
    private GiftsSendViewModel getSendViewModel() {
        List<GiftsSendingProgressGiftViewModel> giftsProgress = new List<GiftsSendingProgressGiftViewModel>();
        for (int i = 0; i < giftsRepository.sendLimit; i++) {
            bool isActive = i < giftsRepository.sentCount;
            giftsProgress.Insert(0, new GiftsSendingProgressGiftViewModel(isActive));
        }
        GiftsSendingProgressViewModel sendingProgress = new GiftsSendingProgressViewModel(
            localizationController["send_gifts_count"].Replace("__COUNT__", "" + giftsRepository.sentCount + "/" + giftsRepository.sendLimit),
            giftsProgress
        );
        List<Friend> friends = friendsRepository.getFriends();
        List<Friend> performedFriends = friends.FindAll(friend => !friend.isBigFriend && !giftsRepository.getRecipients().Contains(friend.uid));
        List<GiftsRecipientViewModel> recipients = performedFriends.ConvertAll(friend => friendToRecipientViewModel(friend));

        GiftsRecipientsViewModel recipientsViewModel = new GiftsRecipientsViewModel(recipients);
        GiftsSendViewModel viewModel = new GiftsSendViewModel("gifts_send", sendingProgress, recipientsViewModel, getConnectSocialViewModel());
        return viewModel;
    }
    private void displaySendTab() {
        if (!sendCache.HasValue) {
            sendCache = getSendViewModel();
        }
        view.display(new GiftsViewModel(sendTabsViewModel, sendCache.Value));
    }

    private void displayIncomingTab() {
        if (!incomingCache.HasValue) {
            incomingCache = new GiftsIncomingViewModel(
                "gifts_open",
                giftsRepository.getGifts().ConvertAll(
                    gift => giftToViewModel(gift)),
                    getIncomingConnectSocialViewModel());
        }
        view.display(new GiftsViewModel(incomingTabsViewModel, incomingCache.Value));
    }

    public void onSendTabClick() {
        displaySendTab();
    }

    /// <summary>
    /// Any active service that is not MockSocialService, including null, counts as connected.
    /// </summary>
    private GiftsConnectSocialViewModel getConnectSocialViewModel() {
        return new GiftsConnectSocialViewModel(!(socialNetworksManager.activeSocialNetworkService is MockSocialService));
    }

    /// <summary>
    /// On the incoming tab, the connect prompt is hidden whenever gifts are waiting, even without a
    /// social connection.
    /// </summary>
    private GiftsConnectSocialViewModel getIncomingConnectSocialViewModel() {
        GiftsConnectSocialViewModel connectViewModel = getConnectSocialViewModel();
        return new GiftsConnectSocialViewModel(giftsRepository.getGifts().Count > 0 || connectViewModel.isSocialConnected);
    }


    /// <summary>
    /// The sender name comes from the friends cache. Otherwise it is "Self" when the sender is the
    /// current user, or "Unknown". Amounts render as "x" plus the number, for example "x5". A null
    /// resources list marks the gift as unopened.
    /// </summary>
    private GiftsIncomingGiftViewModel giftToViewModel(Gift gift) {
        Friend friend = friendsRepository.getFriend(gift.senderId);
        List<GiftsIncomingResourceViewModel> resources = null;
        if (gift.resources != null) {
            resources = new List<GiftsIncomingResourceViewModel>();
            foreach (IResource resource in gift.resources) {
                resources.Add(new GiftsIncomingResourceViewModel(resource.Kind, "x" + resource.Amount));
            }
        }
        string lastName, firstName, avatarUrl;
        if (friend != null) {
            lastName = friend.lastName;
            firstName = friend.firstName;
            avatarUrl = friend.avatarUrl;
        } else {
            if (gift.senderId == userController.Model.Id) {
                lastName = "Self";
                firstName = "Self";
                avatarUrl = null;
            } else {
                lastName = "Unknown";
                firstName = "Unknown";
                avatarUrl = null;
            }
        }
        return new GiftsIncomingGiftViewModel(
            gift.id,
            lastName + " " + firstName,
            avatarUrl,
            resources,
            resources != null);
    }

    public void onIncomingTabClick() {
        displayIncomingTab();
    }

    /// <summary>
    /// Toggles the dialog, opening it on the incoming tab.
    /// </summary>
    public void onGiftsButtonClick() {
        if (view.Displayed) {
            view.hide();
        } else {
            onIncomingTabClick();
        }
    }
    
    public void onAcceptGift(int id) {
        giftsRepository.acceptGift(id);
    }

    /// <summary>
    /// When the sent count equals the limit, the buy dialog opens instead of sending. For example,
    /// with limit 5 and 5 sent, it offers "x5" more for the reset price.
    /// </summary>
    public void onSendGift(string uid) {
        if (giftsRepository.sentCount == giftsRepository.sendLimit) {
            IResource price = giftsRepository.sendLimitResetPrice;
            buyView.display(new GiftsBuyViewModel(uid, "x" + giftsRepository.sendLimit, price.Kind, price.Amount.ToString()));
        } else {
            giftsRepository.sendGift(uid);
            invalidateSendCache();
            displaySendTab();
        }
    }

    public void onCloseClick() {
        view.hide();
    }

    public void onMailboxFocused() {
        displayIncomingTab();
    }

    /// <summary>
    /// The mailbox state decides whether the button is visible, so the button is refreshed once the
    /// mailbox is built.
    /// </summary>
    public void onMailboxBuilt() {
        _mailboxController.invalidate();
        refreshButtonView();
    }

    /// <summary>
    /// The charge happens first. If it throws UserControllerResourceException, the reset and send
    /// are skipped and the exception is logged. onSendGift checks the limit again, and the dialog
    /// closes either way.
    /// </summary>
    public void onBuyGifts(string uid) {
        try {
            userController.charge(giftsRepository.sendLimitResetPrice);
            giftsRepository.resetSend();
            onSendGift(uid);
        } catch (UserControllerResourceException exc) {
            LogException(exc);
        }
        buyView.hide();
    }

    public void onBuyGiftsCloseClick() {
        buyView.hide();
    }

    public void onConnectButtonClick() {
        socialNetworksManager.login();
    }
}
