using Lazy;
using proto.model;

namespace Models
{
    /// <summary>
    /// An order of the trader's board: Resource is asked for and Income paid. A discarded order
    /// waits Cooldown seconds from the server time it was discarded before it can be taken again.
    /// </summary>
    public class OrderModel
    {
        public static double Cooldown;

        private LazyDependency<ITimeProvider> _timeProvider = new LazyDependency<ITimeProvider>();
        protected ITimeProvider timeProvider { get { return _timeProvider.Force; } }

        private bool rewardStardust;
        private double? cooldownStartTime;

        public OrderModel(PBoardOrder source)
        {
            Resource = ResourcesFactory.ResourceOfPReserve(source.bo_reserve);
            rewardStardust = source.bo_reward_stardust;
            cooldownStartTime = source.bo_cooldown;
        }

        public IResource Resource { get; private set; }

        /// <summary>
        /// The order price of the resource; stardust is paid only by orders that reward it.
        /// </summary>
        public IResources Income
        {
            get
            {
                IResources result = new Resources();
                foreach (var resource in (Resource as ISellableResource).OrderPrice)
                {
                    if (rewardStardust || !(resource is Stardust))
                    {
                        result.Add(resource);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Seconds of cooldown left, or null when the order is not cooling down.
        /// </summary>
        public double? CooldownTimeRest
        {
            get
            {
                if (!cooldownStartTime.HasValue)
                {
                    return null;
                }
                double rest = cooldownStartTime.Value + Cooldown - timeProvider.time;
                return rest > 0 ? rest : (double?)null;
            }
        }

        public IResource SpeedupCost
        {
            get { return Time.create(CooldownTimeRest.GetValueOrDefault()).ToGold; }
        }

        public void forceCooldownReset()
        {
            cooldownStartTime = null;
        }
    }
}
