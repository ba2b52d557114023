using proto.model;

namespace Models
{
    /// <summary>
    /// A fertilizer sold in the shop; it is applied on a single cell.
    /// </summary>
    public class FertilizerGeneralInfo : PurchasableObjectGeneralModel
    {
        public FertilizerGeneralInfo(PFertilizerInfo source) : base(null)
        {
            Kind = source.fr_kind;
            Size = new Size(1, 1);
            Price = ResourcesFactory.ResourcesOfPCost(source.fr_price);
            DisplayInShop = source.fr_can_buy;
            OrderBy = (int)source.fr_order;
        }
    }
}
