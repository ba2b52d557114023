/*
 * Switch states: on, off or disabled.
 */
namespace UIControllers
{
  public enum SwitchState
  {
    On,
    Off,
    Disable
  }
}
