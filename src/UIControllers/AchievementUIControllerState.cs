/*
 * Achievement display states: in progress, complete or reached.
 */
namespace UIControllers {
  public enum AchievementUIControllerState {
    InProgress,
    Complete,
    Reached
  }
}
