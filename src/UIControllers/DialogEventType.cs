/*
 * Only Opened and Closed exist, and each alias equals one of these two.
 */
namespace UIControllers
{
  public enum DialogEventType
  {
    Opened,
    Closed,
    DidAppear = Opened,
    OnDisplayDone = Opened,
    DidDisappear = Closed,
    OnHideCompete = Closed,
    OnClosed = Closed
  }
}
