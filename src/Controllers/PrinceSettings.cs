/*
 * A value type that holds the prince's speed factor and trail flag. Default, set in the static
 * constructor, uses factor 1 with a trail. create leaves the trail off unless it is asked for.
 */
using UnityEngine;

namespace Controllers
{
    public struct PrinceSettings
    {
        public static PrinceSettings Default;

        static PrinceSettings()
        {
            Default = create(1, true);
        }

        public float SpeedFactor;
        public bool WithTrail;

        public static PrinceSettings create(float SpeedFactor, bool WithTrail = false)
        {
			PrinceSettings settings = new PrinceSettings()
			{
				SpeedFactor = SpeedFactor,
				WithTrail = WithTrail
			};
			
            return settings;
        }
    }
}
