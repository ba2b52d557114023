/*
 * Notification event kinds: appearing and disappearing.
 */
namespace Events
{
  public enum NotificationEventType
  {
    Appeared,
    Disappeared
  }
}
