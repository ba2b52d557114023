/*
 * A mutable grid position made of x, y and a location index, convertible to and from the server's
 * PPos; equality compares all three fields.
 */
using proto.model;

namespace Models
{
    /// <summary>
    /// A grid cell of one location. applyOffset moves this position; clone gives a new one.
    /// </summary>
    public class Position
    {
        /// <summary>
        /// Location defaults to 0 when only x and y are given.
        /// </summary>
        public Position(int x, int y, int location = 0)
        {
            X = x;
            Y = y;
            Location = location;
        }

        public Position(PPos source) : this(source.field_0, source.field_1, source.field_2)
        {
        }

        public int X { get; private set; }
        public int Y { get; private set; }
        public int Location { get; private set; }

        public void applyOffset(int x, int y)
        {
            // Offsets change X and Y in place and keep Location: (2, 3) moved by (1, -1) becomes
            // (3, 2).
            X += x;
            Y += y;
        }

        public void applyOffset(PositionOffset offset)
        {
            applyOffset(offset.X, offset.Y);
        }

        public Position clone()
        {
            return new Position(X, Y, Location);
        }

        public Position clone(PositionOffset offset)
        {
            // The offset goes onto the copy, so this position stays as it was.
            Position result = clone();
            result.applyOffset(offset);
            return result;
        }

        public PPos ToPPos
        {
            get
            {
                return PPos.Create(X, Y, Location);
            }
        }

        public override bool Equals(object obj)
        {
            Position other = obj as Position;
            // (1, 1) in location 0 does not equal (1, 1) in location 1.
            return other != null && other.X == X && other.Y == Y && other.Location == Location;
        }
    }
}
