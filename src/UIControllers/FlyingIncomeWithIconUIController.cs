/*
 * Write-only Resource property that sets the label to "+amount" and loads, asynchronously, the
 * icon for the kind returned by ResourcesFactory.getResourceFewKind.
 */
using Controllers;
using Models;
using UIUtils;
using UnityEngine;
using UnityEngine.UI;
using IoC;

namespace UIControllers {
    public class FlyingIncomeWithIconUIController : DependentBehaviour {
        public Text Label;
        public Image Icon;

        public IResource Resource {
            set {
                Label.text = string.Format("+{0}", value.Amount);
                IoCContainer.Resolve<SpritesLoader>().LoadSpriteToImageAsync(ResourcesFactory.getResourceFewKind(value.Kind), Icon, true);
            }
        }
    }
}
