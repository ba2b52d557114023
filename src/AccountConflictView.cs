/*
 * Dialog that shows the current and the conflicting account side by side. display runs the base
 * dialog logic, fills both summary views and blurs the screen behind. hide clears that blur after
 * base hiding, so the blur stays until hide is called.
 */
using System.Runtime.CompilerServices;
using Controllers;
using IoC;
using Lazy;
using UIControllers;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Both sides arrive already converted. currentAccount fills the first summary view and
/// conflictingAccount fills the second.
/// </summary>
public struct AccountConflictViewModel {
	public AccountConflictSummaryViewModel currentAccount;
	public AccountConflictSummaryViewModel conflictingAccount;

	public AccountConflictViewModel(AccountConflictSummaryViewModel currentAccount, AccountConflictSummaryViewModel conflictingAccount) {
		this.currentAccount = currentAccount;
		this.conflictingAccount = conflictingAccount;
	}
}

public class AccountConflictView : AbstractDialogViewController<AccountConflictViewModel> {
	public AccountConflictSummaryView currentAccountSummary;
	public AccountConflictSummaryView conflictingAccountSummary;

	private LazyDependency<ScreenUIController> _screenUIController = new LazyDependency<ScreenUIController>();
	protected ScreenUIController screenUIController {
		get {
			return _screenUIController.Force;
		}
	}
	
	public override void display(AccountConflictViewModel viewModel) {
		base.display(viewModel);
		currentAccountSummary.viewModel = viewModel.currentAccount;
		conflictingAccountSummary.viewModel = viewModel.conflictingAccount;
		screenUIController.blurOn();
	}

	public override void hide() {
		base.hide();
		screenUIController.blurOff();
	}
}
