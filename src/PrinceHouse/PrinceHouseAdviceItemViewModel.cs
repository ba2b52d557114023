namespace PrinceHouse
{
    /// <summary>
    /// One advice: its numbered text and its picture.
    /// </summary>
    public struct PrinceHouseAdviceItemViewModel
    {
        public string description;
        public string number;
        public string icon;

        public PrinceHouseAdviceItemViewModel(string description, string number, string icon)
        {
            this.description = description;
            this.number = number;
            this.icon = icon;
        }
    }
}
