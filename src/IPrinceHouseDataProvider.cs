/*
 * Declares a source of Prince House screen data: the full screen model, plus single collection or
 * achievement models looked up by kind and an optional id.
 */
using PrinceHouse;

public interface IPrinceHouseDataProvider
{
    PrinceHouseViewModel getPrinceHouseViewModel();
    PrinceHouseCollectionItemViewModel getPrinceHouseCollectionItemViewModel(string kind);
    PrinceHouseAchievementItemViewModel getPrinceHouseAchievementItemViewModel(string kind, string id = null);
    Models.AchievementGeneralModel getAchievementGeneralModel(string kind, string id = null);
}
