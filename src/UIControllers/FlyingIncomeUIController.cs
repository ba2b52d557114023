/*
 * Write-only Resource property that sets the label to "+amount" followed by the localized name of
 * the resource kind, for example "+5 " plus the LocalizationController entry for that kind.
 */
using Controllers;
using Models;
using UIUtils;
using UnityEngine;
using UnityEngine.UI;
using IoC;
using Lazy;

namespace UIControllers {
    public class FlyingIncomeUIController : DependentBehaviour {
        public Text Label;

        public IResource Resource {
            set {
                Label.text = string.Format("+{0} {1}", value.Amount, IoCContainer.Resolve<LocalizationController>()[value.Kind]);
            }
        }
    }
}
