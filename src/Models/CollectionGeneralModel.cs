using System.Collections.Generic;
using proto.model;

namespace Models
{
    /// <summary>
    /// A collection: the element kinds that make one set and the reward for a set.
    /// </summary>
    public class CollectionGeneralModel
    {
        public CollectionGeneralModel(PCollectionInfo source)
        {
            Kind = source.cl_kind;
            Elements = source.cl_elements;
            Reward = ResourcesFactory.ResourcesOfPCost(source.cl_reward);
        }

        public string Kind { get; private set; }
        public List<string> Elements { get; private set; }
        public IResources Reward { get; private set; }
    }
}
