/*
 * Resource event kinds; the only member is Changed.
 */
namespace Events
{
  public enum ResourceEventType
  {
    Changed
  }
}
