using proto.model;

namespace Models
{
    public class FruitGeneralModel : AbstractGeneralModel
    {
        public FruitGeneralModel(PFruitInfo source)
        {
            Kind = source.fr_kind;
            Price = ResourcesFactory.ResourceOfPCost(source.fr_price);
            PackSize = source.fr_count;
            OrderPrice = ResourcesFactory.ResourcesOfPCost(source.fr_price_selling_order);
        }

        /// <summary>
        /// Price of a pack of PackSize fruits.
        /// </summary>
        public IResource Price { get; private set; }
        public int PackSize { get; private set; }

        /// <summary>
        /// What an order pays for one fruit.
        /// </summary>
        public IResources OrderPrice { get; private set; }
    }
}
