/*
 * Abstract holder of the four UI controllers used for a producer's preproduction, production,
 * speedup and product stages.
 */
using UnityEngine;

namespace UIControllers
{
    public abstract class ProducerUIControllersBank : MonoBehaviour
    {
        public AbstractObjectUIController Preproduction;
        public AbstractObjectUIController Production;
        public AbstractObjectUIController Speedup;
        public AbstractObjectUIController Product;
    }
}
