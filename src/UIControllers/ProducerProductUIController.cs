/*
 * Shows a finished product and forwards the collect request to the producer controller. When
 * ProductOnIcon is set, the icon loads the first product's sprite, so Product must then hold at
 * least one entry.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace UIControllers
{
    public class ProducerProductUIController : GenericIconUIController<Controllers.IProducerController>
    {
        public Image Icon;
        public Boolean ProductOnIcon;

        [UnityDI.Dependency]
        public Controllers.SpritesLoader SpriteLoader { private get; set; }

        public override void show(Controllers.IWithUIStack objectController)
        {
            base.show(objectController);
            if (ProductOnIcon)
            {
                // Forced before SpriteLoader is read, since the injected property is used right
                // after.
                buildUp.force();
                SpriteLoader.LoadSpriteToImageAsync(
                    ObjectController.Model.Product[0].Kind, Icon, true);
            }
        }

        public void collect()
        {
            ObjectController.collectProduct();
        }
    }
}
