/*
 * Fills the panel framing a locked object from a view model: the kind label, plus one line for
 * each type of constraint present.
 */
using Controllers;
using UIComponents;

namespace UIControllers
{
	/// <summary>
	/// Panel around a locked object: its kind and the constraints that keep it locked.
	/// </summary>
	public class LockedObjectUIController : EmbracingUIController<IAbstractObjectController>
	{
		public LocalizableText KindLabel;
		public LevelConstraintView LevelConstraint;
		public LocalizableText TextConstraint;
		public LocalizableText AvailabilityConstraint;

		public LockedObjectUIViewModel viewModel
		{
			set
			{
				KindLabel.text = value.kind;
				// All constraint lines start hidden, so only those in the current view model
				// appear. When two constraints of one type come, the later one's text wins.
				LevelConstraint.gameObject.SetActive(false);
				TextConstraint.gameObject.SetActive(false);
				AvailabilityConstraint.gameObject.SetActive(false);
				foreach (IConstraintViewModel constraint in value.constraints)
				{
					if (constraint is LevelConstraintViewModel)
					{
						// Unlike the other two branches, this branch does not activate the level
						// line itself.
						LevelConstraint.viewModel = constraint as LevelConstraintViewModel;
					}
					else if (constraint is TextConstraintViewModel)
					{
						TextConstraint.gameObject.SetActive(true);
						TextConstraint.text = (constraint as TextConstraintViewModel).text;
					}
					else if (constraint is AvailabilityConstaintViewModel)
					{
						AvailabilityConstraint.gameObject.SetActive(true);
						AvailabilityConstraint.text = (constraint as AvailabilityConstaintViewModel).text;
					}
				}
			}
		}
	}
}
