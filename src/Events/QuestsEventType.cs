/*
 * Quest event kinds: start, change, finish, story and owner levelup.
 */
namespace Events
{
  public enum QuestsEventType
  {
    Start,
    Modified,
    Finish,
    Story,
    OwnerLevelup
  }
}
