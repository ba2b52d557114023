using proto.model;

namespace Models
{
    public class RareGeneralModel : AbstractGeneralModel, ISpecialPurchasableItemModel
    {
        public RareGeneralModel(PRareItemsInfo source)
        {
            Kind = source.ri_kind;
            Price = ResourcesFactory.ResourceOfPCost(source.ri_price);
            PackSize = source.ri_count;
            OrderPrice = ResourcesFactory.ResourcesOfPCost(source.ri_price_selling_order);
            Type = (RareType)source.ri_type.variance;
        }

        /// <summary>
        /// Price of a pack of PackSize items.
        /// </summary>
        public IResource Price { get; private set; }
        public int PackSize { get; private set; }

        /// <summary>
        /// What an order pays for one item.
        /// </summary>
        public IResources OrderPrice { get; private set; }
        public RareType Type { get; private set; }
    }
}
