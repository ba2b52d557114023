using proto.tuples;

namespace Models
{
    /// <summary>
    /// A plant growing on a seedbed; planting costs nothing and gives the plant's harvest.
    /// </summary>
    public class PlantModel : ProducerModel
    {
        public PlantModel(PlantGeneralModel generalModel, double startTime = 0)
            : base(generalModel.Kind, generalModel.GrowTime, new Resources(), ResourcesFactory.ResourcesOfMultipleResource(generalModel.Harvest), startTime)
        {
        }

        public PlantModel(string kind, double startTime)
            : this(IoC.IoCContainer.Resolve<ModelsDirectory>().Plants.Find(plant => plant.Kind == kind), startTime)
        {
        }

        public PlantModel(str_time source) : this(source.field_0, source.field_1)
        {
        }
    }
}
