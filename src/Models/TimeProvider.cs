namespace Models
{
    /// <summary>
    /// Server time, taken from a server answer and run on with the engine's clock since then.
    /// </summary>
    public class TimeProvider : ITimeProvider
    {
        private double offset;

        public TimeProvider(double serverTime)
        {
            offset = serverTime - UnityEngine.Time.time;
        }

        public double time
        {
            get { return adjust(UnityEngine.Time.time); }
        }

        /// <summary>
        /// The server time of an engine time.
        /// </summary>
        public double adjust(double time)
        {
            return time + offset;
        }

        public double adjust(float time)
        {
            return adjust((double)time);
        }
    }
}
