using Lazy;
using UnityEngine;
using UnityEngine.UI;
using Controllers;
using IoC;
using Logger = Controllers.Logger;


namespace UIControllers
{
    //only exists to yank it into the IoC
    public class StardustCurrencyRendererUIController : CurrencyRendererUIController
    {
        protected override void Awake()
        {
            base.Awake();
            
            // Registering is this subclass's only addition to the base renderer.
            IoC.IoCContainer.RegisterInstance(this);
        }
    }
}
