/*
 * Describes a quest that adds global id, description, avatar and history text to the base quest
 * fields; these keep their default values when the source has no global part.
 */
using proto.model;

namespace Models
{
    public class GlobalQuestGeneralModel: QuestGeneralModelBase
    {
        public GlobalQuestGeneralModel()
        {
        }

        public int GlobalId { get; private set; }
        public string GlobalDescription { get; private set; }
        public string GlobalAvatar { get; private set; }
        public string GlobalHistory { get; private set; }

        override public void initialize (string id, PQuestInfo source)
        {
            // The base fields are filled first, so a global quest also gets id, icon, story,
            // reward and targets.
            base.initialize (id, source);
            if (source.qi_global != null) {
                GlobalId = (int) source.qi_global.id;
                GlobalDescription = source.qi_global.desc;
                GlobalAvatar = source.qi_global.avatar;
                GlobalHistory = source.qi_global.history;
            }
        }
    }
}
