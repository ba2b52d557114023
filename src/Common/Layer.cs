namespace Common
{
	/// <summary>
	/// Layer indices; the bit of each is the matching mask in Layers.
	/// </summary>
	public enum Layer
	{
		Planet = 22
	}
}
