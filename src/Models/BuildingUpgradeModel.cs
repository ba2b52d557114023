using proto.model;

namespace Models
{
    /// <summary>
    /// One level of a building upgrade: its price and the capacity it gives.
    /// </summary>
    public class BuildingUpgradeModel
    {
        public BuildingUpgradeModel(PBuildingUpgradeInfo source)
        {
            Kind = source.bui_kind;
            Level = source.bui_level;
            Price = ResourcesFactory.ResourcesOfPCost(source.bui_price);
            Capacity = source.bui_capacity;
        }

        public string Kind { get; private set; }
        public int Level { get; private set; }
        public IResources Price { get; private set; }
        public int Capacity { get; private set; }
    }
}
