using System.Collections.Generic;

namespace Models
{
    /// <summary>
    /// A map object bought in the shop; its static data is the general model of its kind.
    /// </summary>
    public abstract class PurchasableObjectModel<TGeneralModel> : AbstractObjectModel, IPurchasableObjectModel where TGeneralModel : PurchasableObjectGeneralModel
    {
        protected abstract List<TGeneralModel> GeneralInfos { get; }

        protected TGeneralModel GeneralModel
        {
            get
            {
                return GeneralInfos.Find(generalInfo => generalInfo.Kind == Kind);
            }
        }

        public override Size Size
        {
            get { return GeneralModel.Size; }
        }

        public override bool CanMove
        {
            get { return true; }
        }

        public IResources Price
        {
            get { return GeneralModel.Price; }
        }
    }
}
