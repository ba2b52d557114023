/*
 * Builds a garbage object's kind, two-part size and optional reward resource from its protocol
 * description; a missing reward stays null.
 */
using proto.model;

namespace Models
{
    public class GarbageGeneralModel: ObjectGeneralModel
    {
        public IResource Resource;

        public GarbageGeneralModel(PGarbageInfo source)
        {
            Kind = source.ga_kind;
            Size = new Size(source.ga_size_0, source.ga_size_1);
            Resource = source.ga_reward == null ? null : Rare.create(source.ga_reward);
        }
    }
}
