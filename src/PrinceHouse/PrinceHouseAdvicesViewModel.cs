using System.Collections.Generic;

namespace PrinceHouse
{
    /// <summary>
    /// Content of the prince house tab "advices".
    /// </summary>
    public class PrinceHouseAdvicesViewModel : PrinceHouseContentViewModel
    {
        public List<PrinceHouseAdviceItemViewModel> items;

        public PrinceHouseAdvicesViewModel(List<PrinceHouseAdviceItemViewModel> items) : base("advices")
        {
            this.items = items;
        }
    }
}
