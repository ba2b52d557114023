/*
 * Prompt to connect a social network. Assigning the model shows it only while isSocialConnected is
 * false.
 */
using Controllers;
using UnityEngine;

public struct GiftsConnectSocialViewModel {
    public bool isSocialConnected;

    public GiftsConnectSocialViewModel(bool isSocialConnected) {
        this.isSocialConnected = isSocialConnected;
    }
}

public class GiftsConnectSocialView : LoggableBehaviour {
    public GiftsConnectSocialViewModel viewModel {
        set {
            gameObject.SetActive(!value.isSocialConnected);
        }
    }
}
