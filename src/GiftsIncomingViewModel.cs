/*
 * Data for the incoming gifts tab: a title string, one model per gift, and the connect prompt
 * model. GiftsController builds it and caches it until a gift event drops it.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public struct GiftsIncomingViewModel {
    public string title;
    public List<GiftsIncomingGiftViewModel> gifts;
    public GiftsConnectSocialViewModel connectSocial;

    public GiftsIncomingViewModel(string title, List<GiftsIncomingGiftViewModel> gifts, GiftsConnectSocialViewModel connectSocial) {
        this.title = title;
        this.gifts = gifts;
        this.connectSocial = connectSocial;
    }
}
