namespace Models
{
    /// <summary>
    /// A map object in a state of its own that produces through the producer it holds: the
    /// production members read the current producer.
    /// </summary>
    public abstract class ProducerWrapperModel<TGeneralModel, TState> : PurchasableObjectModel<TGeneralModel>, IProducerWrapperModel where TGeneralModel : PurchasableObjectGeneralModel
    {
        public TState State { get; set; }

        public IProducerModel Producer { get; set; }

        public IResources Raw
        {
            get { return Producer.Raw; }
        }

        public IResources Product
        {
            get { return Producer.Product; }
        }

        public double ProgressTime
        {
            get { return Producer.ProgressTime; }
        }

        public double StartTime
        {
            get { return Producer.StartTime; }
            set { Producer.StartTime = value; }
        }

        public double EndTime
        {
            get { return Producer.EndTime; }
        }

        public double RestTime
        {
            get { return Producer.RestTime; }
        }

        public IResource SpeedupCost
        {
            get { return Producer.SpeedupCost; }
        }
    }
}
