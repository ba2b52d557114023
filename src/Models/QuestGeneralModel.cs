/*
 * Describes an ordinary quest that adds the owner's kind and experience points to the base quest
 * fields. It is created either from protocol data or directly from an owner kind and a story.
 */
using proto.game.family_0005.packet_0005_02;
using proto.model;

namespace Models
{
    public class QuestGeneralModel: QuestGeneralModelBase
    {
        public QuestGeneralModel()
        {
        }

        public string OwnerKind { get; private set; }
        public string OwnerDescription { get; private set; }
        public int OwnerDerivableExperience { get; private set; }

        override public void initialize (string id, PQuestInfo source)
        {
            base.initialize (id, source);
            // Without an owner part, the kind and experience stay null and 0.
            if (source.qi_owner != null) {
                OwnerKind = source.qi_owner.qo_kind;
                OwnerDerivableExperience = source.qi_owner.qo_points;
            }
        }

        public static QuestGeneralModel create(string id, PQuestInfo source)
        {
            QuestGeneralModel model = new QuestGeneralModel ();
            model.initialize (id, source);
            return model;
        }

        /// <summary>
        /// Sets only the owner kind and the story; Id, targets, reward and the other fields keep
        /// their defaults, because initialize is not called.
        /// </summary>
        public static QuestGeneralModel create(string ownerKind, string story)
        {
            return new QuestGeneralModel () {
                OwnerKind = ownerKind,
                Story = story
            };
        }
    }
}
