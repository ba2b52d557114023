/*
 * Builds a decor's dictionary entry from the server's decor info, passing no unlock level to the
 * purchasable base, and adds a sell price.
 */
using proto.model;

namespace Models
{
    public class DecorGeneralModel : PurchasableObjectGeneralModel
    {
        public DecorGeneralModel(PDecorInfo source) : base(null)
        {
            Kind = source.dc_kind;
            Size = new Size(source.dc_size_0, source.dc_size_1);
            Price = ResourcesFactory.ResourcesOfPCost(source.dc_price);
            SellPrice = ResourcesFactory.ResourcesOfPCost(source.dc_sell_price);
            DisplayInShop = source.dc_can_buy;
            OrderBy = (int)source.dc_order;
        }

        public IResources SellPrice { get; private set; }
    }
}
