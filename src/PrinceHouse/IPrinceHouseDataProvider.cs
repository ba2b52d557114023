/*
 * Builds view models for the prince house screen and for its collection and achievement items by
 * kind, and builds achievement data; the id is optional.
 */
using Models;

namespace PrinceHouse
{
  public interface IPrinceHouseDataProvider
  {
    PrinceHouseViewModel getPrinceHouseViewModel ();
    PrinceHouseCollectionItemViewModel getPrinceHouseCollectionItemViewModel (string kind);
    PrinceHouseAchievementItemViewModel getPrinceHouseAchievementItemViewModel (string kind, string id = null);
    AchievementGeneralModel getAchievementGeneralModel (string kind, string id = null);
  }
}
