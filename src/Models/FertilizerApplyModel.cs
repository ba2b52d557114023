using System.Collections.Generic;

namespace Models
{
    /// <summary>
    /// A fertilizer about to be applied at a cell.
    /// </summary>
    public class FertilizerApplyModel : PurchasableObjectModel<FertilizerGeneralInfo>
    {
        protected override List<FertilizerGeneralInfo> GeneralInfos
        {
            get
            {
                buildUp.force();
                return Directory.Fertilizers;
            }
        }
    }
}
