using Lazy;

namespace Models
{
    /// <summary>
    /// One production run: Raw goes in at StartTime and Product comes out ProgressTime later.
    /// </summary>
    public class ProducerModel : IProducerModel
    {
        private LazyDependency<ITimeProvider> _timeProvider = new LazyDependency<ITimeProvider>();
        protected ITimeProvider timeProvider { get { return _timeProvider.Force; } }

        public ProducerModel(string kind, double progressTime, IResources raw, IResources product, double startTime = 0)
        {
            Kind = kind;
            ProgressTime = progressTime;
            Raw = raw;
            Product = product;
            StartTime = startTime;
        }

        public string Kind { get; private set; }
        public IResources Raw { get; private set; }
        public IResources Product { get; private set; }
        public double ProgressTime { get; private set; }
        public double StartTime { get; set; }

        public double EndTime
        {
            get { return StartTime + ProgressTime; }
        }

        /// <summary>
        /// Never below zero: a finished run has no time left.
        /// </summary>
        public double RestTime
        {
            get { return System.Math.Max(0, EndTime - timeProvider.time); }
        }

        /// <summary>
        /// The rest of the run bought for gold.
        /// </summary>
        public IResource SpeedupCost
        {
            get { return Time.create(RestTime).ToGold; }
        }
    }
}
