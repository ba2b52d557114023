namespace Models
{
    /// <summary>
    /// Footprint of an object in grid cells.
    /// </summary>
    public struct Size
    {
        public Size(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; private set; }
        public int Y { get; private set; }
    }
}
