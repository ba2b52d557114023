/*
 * Intro movie event kinds; the only member is Finished.
 */
namespace Events
{
  public enum IntroMovieEventType
  {
    Finished
  }
}
