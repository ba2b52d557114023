/*
 * Model and view for the gifts button. Assigning the model shows or hides the button and its
 * notification badge, and nothing is stored.
 */
using Controllers;
using UnityEngine;

public struct GiftsButtonViewModel {
    public bool isDisplayed;
    public bool withNotification;

    public GiftsButtonViewModel(bool isDisplayed, bool withNotification) {
        this.isDisplayed = isDisplayed;
        this.withNotification = withNotification;
    }
}

public class GiftsButtonView : LoggableBehaviour {
    public GameObject notification;

    public GiftsButtonViewModel viewModel {
        set {
            gameObject.SetActive(value.isDisplayed);
            notification.SetActive(value.withNotification);
        }
    }
}
