/*
 * Prince house screen tabs: collections, achievements and advices.
 */
namespace UIControllers
{
  public enum PrinceHouseTab
  {
    Collections,
    Achievements,
    Advices
  }
}
