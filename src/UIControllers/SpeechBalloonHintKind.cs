/*
 * Speech balloon hint styles: default or locked.
 */
namespace UIControllers
{
  public enum SpeechBalloonHintKind
  {
    Default,
    Locked
  }
}
