using System.Collections.Generic;

namespace PrinceHouse
{
    /// <summary>
    /// Content of the prince house tab "achievements".
    /// </summary>
    public class PrinceHouseAchievementsViewModel : PrinceHouseContentViewModel
    {
        public List<PrinceHouseAchievementItemViewModel> items;

        public PrinceHouseAchievementsViewModel(List<PrinceHouseAchievementItemViewModel> items) : base("achievements")
        {
            this.items = items;
        }
    }
}
