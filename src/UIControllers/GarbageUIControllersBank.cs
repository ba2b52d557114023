/*
 * Holds the Progress and Chopping object UI controller references for garbage and registers itself
 * in the IoC container during Awake.
 */
namespace UIControllers
{
    using IoC;

    using UnityDI;
    using UnityEngine;


    public class GarbageUIControllersBank: MonoBehaviour
    {
        public AbstractObjectUIController Progress;
        public AbstractObjectUIController Chopping;


        private void Awake()
        {
            IoCContainer.RegisterInstance<GarbageUIControllersBank>(this);
        }
    }
}
