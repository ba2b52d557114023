/*
 * Handles an account's apply button by passing the sibling AccountConflictSummaryView's model to
 * the AccountConflictController found up the hierarchy.
 */
using Controllers;
using UnityEngine;

public class AccountConflictSummaryController : LoggableBehaviour {

	public void onApplyButtonClick() {
		var controller = GetComponentInParent<AccountConflictController>();
		var view = GetComponent<AccountConflictSummaryView>();
		controller.onApplyAccountClick(view.viewModel);
	}
}
