/*
 * Three states, A to C, for the falling stardust icon.
 */
namespace UIControllers
{
  public enum FallStardustsIconState
  {
    A,
    B,
    C
  }
}
