/*
 * Builds a building's dictionary entry from the server's building info: costs go through
 * ResourcesFactory, requirements become a ConditionsModel, and the unlock level is passed to the
 * purchasable base.
 */
using proto.model;

namespace Models
{
    public class BuildingGeneralModel : PurchasableObjectGeneralModel
    {
        public BuildingGeneralModel(PBuildingInfo source) : base(source.bl_level_unlock)
        {
            Kind = source.bl_kind;
            Size = new Size(source.bl_size_0, source.bl_size_1);
            Price = ResourcesFactory.ResourcesOfPCost(source.bl_price);
            DisplayInShop = source.bl_can_buy;
            OrderBy = source.bl_order;
            // BuildTime, StartPrice and FinishReward become the construction producer in
            // BuildingModel.
            BuildTime = source.bl_build_time;
            StartPrice = ResourcesFactory.ResourcesOfPCost(source.bl_start_price);
            FinishReward = ResourcesFactory.ResourcesOfPCost(source.bl_finish_reward);
            Conditions = new ConditionsModel(source.bl_requirements);
            Available = source.bl_available;
            CanMove = source.bl_can_move;
            AnalogKind = source.bl_analog;
            // A missing speedup counts as 0, so crafts keep their full time; with 25, a 60-second
            // craft takes 45.
            SpeedupPercentage = (int)source.bl_time_speedup.GetValueOrDefault();
        }

        public double BuildTime { get; private set; }
        public IResources StartPrice { get; private set; }
        public IResources FinishReward { get; private set; }
        public ConditionsModel Conditions { get; private set; }
        public bool Available { get; private set; }
        public bool CanMove { get; private set; }

        /// <summary>
        /// Kind of the building whose crafts this one also makes.
        /// </summary>
        public string AnalogKind { get; private set; }

        /// <summary>
        /// How much shorter, in percent, the crafts of this building are.
        /// </summary>
        public int SpeedupPercentage { get; private set; }
    }
}
