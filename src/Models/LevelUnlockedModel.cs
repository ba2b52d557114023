namespace Models
{
    /// <summary>
    /// An item that a level makes available, and how many more of it.
    /// </summary>
    public class LevelUnlockedModel
    {
        public LevelUnlockedModel(string kind, int quantity, bool firstUnlock)
        {
            Kind = kind;
            Quantity = quantity;
            FirstUnlock = firstUnlock;
        }

        public string Kind { get; private set; }
        public int Quantity { get; private set; }
        public bool FirstUnlock { get; private set; }
    }
}
