/*
 * Ties a craft to one building kind, so BuildingModel looks it up by craft kind and building kind
 * together; time, costs, requirements and type come from the server's craft info.
 */
using proto.model;

namespace Models
{
    /// <summary>
    /// A craft as made by one building: the building's speedup shortens its time.
    /// </summary>
    public class CraftGeneralModel : AbstractGeneralModel
    {
        public CraftGeneralModel(PCraftInfo source, string buildingKind, int speedupPercentage)
        {
            Kind = source.cr_kind;
            BuildingKind = buildingKind;
            Conditions = new ConditionsModel(source.cr_requirements);
            // Example: cr_time 60 with speedup 25 gives 60 * 75 / 100 = 45; speedup 0 leaves the
            // time unchanged.
            Time = source.cr_time * (100 - speedupPercentage) / 100;
            Ingredients = ResourcesFactory.ResourcesOfPCost(source.cr_ingredients);
            Product = ResourcesFactory.ResourcesOfPCost(source.cr_result);
            IsAvailable = source.cr_available;
            // The variance number is cast by value: 0 gives Simple, 1 gives Fishing.
            type = (CraftType)source.cr_type.variance;
        }

        public string BuildingKind { get; private set; }
        public ConditionsModel Conditions { get; private set; }
        public double Time { get; private set; }
        public IResources Ingredients { get; private set; }
        public IResources Product { get; private set; }
        public bool IsAvailable { get; private set; }
        public CraftType type { get; private set; }
    }
}
