namespace Models
{
    /// <summary>
    /// A rare item lying on the map, taking one cell, until it is collected.
    /// </summary>
    public class FakeRareModel : AbstractObjectModel
    {
        public override Size Size
        {
            get { return new Size(1, 1); }
        }
    }
}
