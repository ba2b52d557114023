/*
 * An immutable pair of integer X and Y offsets, set once by the constructor.
 */
namespace Models
{
    public class PositionOffset
    {
        public PositionOffset(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; private set; }
        public int Y { get; private set; }
    }
}
