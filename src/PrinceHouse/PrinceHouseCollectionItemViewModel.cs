/*
 * Holds the display data of one collection as public fields set by the constructor: its title, its
 * element list kept by reference, its reward and a completion flag.
 */
using System.Collections.Generic;

namespace PrinceHouse
{
    /// <summary>
    /// One collection: its elements, its reward and whether it is complete.
    /// </summary>
    public class PrinceHouseCollectionItemViewModel
    {
        public string title;
        public List<PrinceHouseCollectionElementViewModel> elements;
        /// <summary>
        /// Not nullable, unlike the achievement row's reward, so every collection carries a reward
        /// value.
        /// </summary>
        public PrinceHouseRewardViewModel reward;
        public bool complete;

        public PrinceHouseCollectionItemViewModel(string title, List<PrinceHouseCollectionElementViewModel> elements, PrinceHouseRewardViewModel reward, bool complete)
        {
            this.title = title;
            this.elements = elements;
            this.reward = reward;
            this.complete = complete;
        }
    }
}
