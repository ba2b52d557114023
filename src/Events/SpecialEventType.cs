/*
 * Special event kinds; the only member is Reload.
 */
namespace Events
{
  public enum SpecialEventType
  {
    Reload
  }
}
