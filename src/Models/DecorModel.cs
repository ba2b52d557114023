/*
 * A placed decor that can be sold: general infos come from the directory's decor list, and the
 * server path also reads stardust from the decor spec.
 */
using System.Collections.Generic;
using proto.model;

namespace Models
{
    public class DecorModel : PurchasableObjectModel<DecorGeneralModel>, ISellableObjectModel
    {
        protected override List<DecorGeneralModel> GeneralInfos
        {
            get
            {
                buildUp.force();
                return Directory.Decor;
            }
        }

        /// <summary>
        /// Passed through from the general model.
        /// </summary>
        public IResources SellPrice
        {
            get { return GeneralModel.SellPrice; }
        }

        public override void initialize(PObj source, bool inactive = false, string kindToDisplay = null)
        {
            base.initialize(source, inactive, kindToDisplay);
            Stardust = (source.obj_spec.value as PDecor).dc_stardust;
        }
    }
}
