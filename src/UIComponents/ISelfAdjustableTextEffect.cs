namespace UIComponents
{
	/// <summary>
	/// Interface for text effects that implement self-adjusting behavior (ie InnerShadow and EZOutline).
	/// </summary>
	public interface ISelfAdjustableTextEffect
	{
		/// <summary>
		/// Lets other code drop an effect's cache without knowing its concrete type.
		/// </summary>
		void invalidateCache ();
	}
}
