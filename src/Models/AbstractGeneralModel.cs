namespace Models
{
    /// <summary>
    /// Static data of one kind of thing, as the server's dictionary describes it.
    /// </summary>
    public abstract class AbstractGeneralModel
    {
        public string Kind { get; protected set; }
    }
}
