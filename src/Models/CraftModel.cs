namespace Models
{
    /// <summary>
    /// A craft running in a building.
    /// </summary>
    public class CraftModel : ProducerModel
    {
        public CraftModel(CraftGeneralModel generalModel, double startTime = 0)
            : base(generalModel.Kind, generalModel.Time, generalModel.Ingredients, generalModel.Product, startTime)
        {
        }
    }
}
