/*
 * Shows a running production: the progress bar takes the model's start and end times as its
 * bounds. When ProductOnIcon is set, the icon loads the first product's sprite, so Product must
 * then be non-empty.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace UIControllers
{
    public class ProducerProgressUIController : GenericIconUIController<Controllers.IProducerController>
    {
        public UIComponents.TimeProgressbar Progressbar;
        public Image Icon;
        public Boolean ProductOnIcon;

        [UnityDI.Dependency]
        public Controllers.SpritesLoader SpriteLoader { private get; set; }

        public override void show(Controllers.IWithUIStack objectController)
        {
            base.show(objectController);
            Progressbar.StartValue = ObjectController.Model.StartTime;
            Progressbar.EndValue = ObjectController.Model.EndTime;
            if (ProductOnIcon)
            {
                // Forced before SpriteLoader is read, since the injected property is used on the
                // next line.
                buildUp.force();
                SpriteLoader.LoadSpriteToImageAsync(
                    ObjectController.Model.Product[0].Kind, Icon, true);
            }
        }
    }
}
