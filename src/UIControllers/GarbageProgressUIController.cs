/*
 * Icon for a garbage object whose hit() refreshes the label to remaining over total resource, e.g.
 * "4/10".
 */
namespace UIControllers
{
    using Controllers;
    using Models;

    using UnityEngine;
    using UnityEngine.UI;


    public class GarbageProgressUIController: GenericIconUIController<GarbageController>
    {
        public Text Label;
        public float Lifetime = 2f;

        public void hit()
        {
            GarbageModel garbage = ObjectController.Model;
            Label.text = string.Format("{0}/{1}", garbage.RestResource, garbage.TotalResource);
        }
    }
}
