/*
 * Prince event kinds; the only member is Arrived.
 */
namespace Events
{
  public enum PrinceEventType
  {
    Arrived
  }
}
