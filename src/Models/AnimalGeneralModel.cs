/*
 * Builds an animal's dictionary entry from the server's animal info, turning price, food and
 * reward costs into resources through ResourcesFactory; the unlock level goes to the purchasable
 * base.
 */
using proto.model;

namespace Models
{
    public class AnimalGeneralModel : PurchasableObjectGeneralModel
    {
        public AnimalGeneralModel(PAnimalInfo source) : base(source.ai_level_unlock)
        {
            Kind = source.ai_kind;
            Size = new Size(source.ai_size_0, source.ai_size_1);
            Price = ResourcesFactory.ResourcesOfPCost(source.ai_price);
            Food = ResourcesFactory.ResourcesOfPCost(source.ai_food);
            // FoodTime is the eating time that AnimalModel gives its producer.
            FoodTime = source.ai_food_time;
            Reward = ResourcesFactory.ResourcesOfPCost(source.ai_food_reward);
            DisplayInShop = source.ai_can_buy;
            OrderBy = source.ai_order;
        }

        public IResources Food { get; private set; }
        public double FoodTime { get; private set; }

        /// <summary>
        /// What a fed animal gives.
        /// </summary>
        public IResources Reward { get; private set; }
    }
}
