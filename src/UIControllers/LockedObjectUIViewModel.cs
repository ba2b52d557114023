namespace UIControllers
{
	/// <summary>
	/// What the locked object panel shows: the object's kind and why it is locked.
	/// </summary>
	public class LockedObjectUIViewModel
	{
		public string kind;
		public IConstraintViewModel[] constraints;

		public LockedObjectUIViewModel(string kind, params IConstraintViewModel[] constraints)
		{
			this.kind = kind;
			this.constraints = constraints;
		}
	}
}
