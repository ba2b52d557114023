/*
 * Callbacks around buying missing resources for gold, plus a flag for whether to show the dialog.
 */
namespace UIControllers
{
  public interface INotEnoughtResourcesContext
  {
    void resourcesForGoldBeforeDialogDisplayed ();
    void resourcesForGoldBought();
    void resourcesForGoldCanceled();

    bool ShouldDisplayDialog { get; }
  }
}
