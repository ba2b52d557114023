/*
 * Builds a seedbed's shop data from its server info: kind, footprint from the two size fields,
 * price, shop visibility and sort order, with the unlock level passed to the base.
 */
using proto.model;

namespace Models
{
    public class SeedbedGeneralModel : PurchasableObjectGeneralModel
    {
        public SeedbedGeneralModel(PSeedbedInfo source) : base(source.sb_level_unlock)
        {
            Kind = source.sb_kind;
            Size = new Size(source.sb_size_0, source.sb_size_1);
            Price = ResourcesFactory.ResourcesOfPCost(source.sb_price);
            DisplayInShop = source.sb_can_buy;
            OrderBy = source.sb_order;
        }
    }
}
