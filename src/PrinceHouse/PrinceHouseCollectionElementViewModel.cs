namespace PrinceHouse
{
    /// <summary>
    /// One element of a collection; amount is null while the element is not found yet.
    /// </summary>
    public struct PrinceHouseCollectionElementViewModel
    {
        public string icon;
        public string amount;

        public PrinceHouseCollectionElementViewModel(string icon, string amount)
        {
            this.icon = icon;
            this.amount = amount;
        }
    }
}
