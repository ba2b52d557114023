/*
 * Cycles through four offsets built from an object's size and wraps around without end.
 */
using Controllers;
using Models;

namespace Controllers
{
    public class PrinceFlyNearbyPositionOffsets
    {
        private PositionOffset[] offsets;
        private int current;

        public PrinceFlyNearbyPositionOffsets(IAbstractObjectController objectController)
        {
            var size = objectController.Model.Size;

            offsets = new []{
                new PositionOffset(size.X, 0),
                new PositionOffset(0, 0),
                new PositionOffset(size.X, 0),
                new PositionOffset(size.X, size.Y)
            };
            
            // The index starts at -1, so the first moveNext returns entry 0. Current must not be
            // read before moveNext has been called.
            reset();
        }

        public PositionOffset moveNext()
        {
            // Wraparound example: from index 3, (3 + 1) % 4 gives 0.
            current = (current + 1) % offsets.Length;
            return Current;
        }

        public void reset()
        {
            current = -1;
        }

        public PositionOffset Current {
            get { return offsets[current]; }
        }
    }
}
