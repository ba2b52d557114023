using System.Collections.Generic;

namespace PrinceHouse
{
    /// <summary>
    /// Content of the prince house tab "collections".
    /// </summary>
    public class PrinceHouseCollectionsViewModel : PrinceHouseContentViewModel
    {
        public List<PrinceHouseCollectionItemViewModel> items;

        public PrinceHouseCollectionsViewModel(List<PrinceHouseCollectionItemViewModel> items) : base("collections")
        {
            this.items = items;
        }
    }
}
