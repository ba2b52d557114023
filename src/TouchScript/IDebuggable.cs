namespace TouchScript
{
    /// <summary>
    /// Describes a component which can be switched into debug mode.
    /// </summary>
    public interface IDebuggable
    {
        /// <summary>
        /// Gets or sets a value indicating whether debug mode is on or not.
        /// </summary>
        /// <value> <c>true</c> if debug mode is on; otherwise, <c>false</c>. </value>
        bool DebugMode { get; set; }
    }
}
