/*
 * Model and view for one incoming gift row. An unopened gift shows its opener. An opened gift
 * shows one pooled resource row per resource. The accept button raises onAccept with the gift id.
 */
using System.Collections.Generic;

using Controllers;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public struct GiftsIncomingGiftViewModel {
    public readonly int id;
    public string senderName;
    public string senderAvatarUrl;
    public List<GiftsIncomingResourceViewModel> resources;
    public bool isOpened;

    public GiftsIncomingGiftViewModel(int id, string senderName, string senderAvatarUrl, List<GiftsIncomingResourceViewModel> resources, bool isOpened) {
        this.id = id;
        this.senderName = senderName;
        this.senderAvatarUrl = senderAvatarUrl;
        this.resources = resources;
        this.isOpened = isOpened;
    }
}

[System.Serializable]
public class OnAcceptGiftEvent : UnityEvent<int> {}

public class GiftsIncomingGiftView : LoggableBehaviour {
    public GameObject opener;
    public GameObject resourcesContainer;
    public GiftsIncomingResourceView resourcePrototype;
    public AvatarImage senderAvatar;
    public Text senderNameText;
    public OnAcceptGiftEvent onAccept;
    private GiftsIncomingGiftViewModel _viewModel;
    private ListItemViewPool<GiftsIncomingResourceView> pool;
    
    protected override void Awake() {
        base.Awake();
        // The pool is built in Awake from the prototype and container, before the model setter can
        // use it.
        pool = new ListItemViewPool<GiftsIncomingResourceView>(resourcePrototype, resourcesContainer);
    }
    
    /// <summary>
    /// Returns all resource rows to the pool whenever the row is disabled.
    /// </summary>
    void OnDisable() {
        pool.releaseActive();
    }

    public GiftsIncomingGiftViewModel viewModel {
        get { return _viewModel; }
        set {
            _viewModel = value;
            senderAvatar.url = value.senderAvatarUrl;
            senderNameText.text = value.senderName;
            opener.SetActive(!value.isOpened);
            resourcesContainer.SetActive(value.isOpened);
            // isOpened requires a non-null resources list. GiftsController sets isOpened from
            // resources != null. Rows come from the pool and are given sibling indices in model
            // order, so their display order follows the list.
            if (value.isOpened) {
                int i = 0;
                foreach (GiftsIncomingResourceViewModel incomingResourceViewModel in value.resources) {
                    GiftsIncomingResourceView incomingResourceView = pool.get();
                    incomingResourceView.viewModel = incomingResourceViewModel;
                    incomingResourceView.transform.SetSiblingIndex(i++);
                }
            }
        }
    }

    public void onAcceptButtonClick() {
        onAccept.Invoke(_viewModel.id);
    }
}
