/*
 * Defines the Prince House dialog model, a list of content sections plus the one shown as opened,
 * and a dialog view controller typed to that model that adds no members of its own.
 */
using System.Collections.Generic;

namespace PrinceHouse
{
    public struct PrinceHouseViewModel
    {
        public List<PrinceHouseContentViewModel> contens;

        /// <summary>
        /// The test provider sets this to the first entry of contens.
        /// </summary>
        public PrinceHouseContentViewModel openedContent;

        public PrinceHouseViewModel(List<PrinceHouseContentViewModel> contens,
                                    PrinceHouseContentViewModel openedContent)
        {
            this.contens = contens;
            this.openedContent = openedContent;
        }
    }

    public class PrinceHouseView : AbstractDialogViewController<PrinceHouseViewModel>
    {
    }
}
