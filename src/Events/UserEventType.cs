/*
 * User event kinds: levelup, stage and an unlocked location.
 */
namespace Events
{
  public enum UserEventType
  {
    Levelup,
    Stage,
    LocationUnlocked
  }
}
