/*
 * Loading screen events, of which a tap is the only one.
 */
namespace UIControllers
{
  public enum LoadingScreenEventType
  {
    Tapped
  }
}
