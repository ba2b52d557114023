/*
 * Turns server requirements into conditions and reports whether all of them hold.
 */
using System.Collections.Generic;
using proto.model;

namespace Models
{
    /// <summary>
    /// The requirements of an item. Only level requirements are checked on the client.
    /// </summary>
    public class ConditionsModel : List<ICondition>
    {
        public ConditionsModel(List<PRequirements> source)
        {
            foreach (var requirement in source)
            {
                // Requirements of any other variance are dropped here.
                if (requirement.variance == PRequirements.R_LEVEL)
                {
                    Add(new LevelConditionModel((int)requirement.value));
                }
            }
        }

        public ConditionsModel(PRequirements source) : this(new List<PRequirements> { source })
        {
        }

        /// <summary>
        /// TrueForAll on an empty list is true, so an item with no level requirement is always met.
        /// </summary>
        public bool Met
        {
            get
            {
                return TrueForAll(condition => condition.Met);
            }
        }
    }
}
