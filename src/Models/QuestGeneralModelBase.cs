/*
 * Holds the fields shared by quest kinds and fills them from protocol quest info in initialize,
 * which GlobalQuestGeneralModel and QuestGeneralModel override and call first.
 */
using System.Collections.Generic;
using proto.model;
using Utils;

namespace Models
{
    public abstract class QuestGeneralModelBase: AbstractModel
    {
        protected QuestGeneralModelBase()
        {
        }

        public string Id { get; protected set; }
        public string Icon { get; protected set; }
        public List<QuestTargetGeneralModel> Targets { get; protected set; }
        public string Story { get; protected set; }
        public bool Disabled { get; protected set; }
        public IResources Reward { get; protected set; }

        public virtual void initialize(string id, PQuestInfo source)
        {
            Id = id;
            Icon = source.qi_icon;
            Story = source.qi_story;
            Disabled = source.qi_disabled;
            // Reward is built from the prize cost data, and each target is converted in source
            // order.
            Reward = ResourcesFactory.ResourcesOfPCost(source.qi_prize);
            Targets = source.qi_targets.ConvertAll(targetSource => QuestTargetGeneralModel.ofPQuestTargetInfo(targetSource));
        }
    }
}
