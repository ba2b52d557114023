/*
 * Builds a quest's per-player state from its general model and the server's list of target
 * progress. Each progress entry is paired with the general target at the same index and linked
 * back to this quest. Completion is derived from the targets.
 */
using System.Collections.Generic;
using proto.model;

namespace Models
{
    /// <summary>
    /// A quest the player has: its general model with the player's progress on each target.
    /// </summary>
    public abstract class QuestModelBase<TGeneralModel> : AbstractModel, IQuestModelBase where TGeneralModel : QuestGeneralModelBase
    {
        protected QuestModelBase(TGeneralModel generalModel, List<PQuestTarget> targets)
        {
            GeneralModel = generalModel;
            Targets = new List<QuestTargetModel>();
            // Pairing is by position, so generalModel.Targets needs at least as many entries as
            // targets. An empty list gives no targets, and IsComplete is then true, because
            // TrueForAll on an empty list returns true.
            for (int i = 0; i < targets.Count; i++)
            {
                QuestTargetModel target = QuestTargetModel.ofPQuestTarget(targets[i], generalModel.Targets[i]);
                target.Quest = this;
                Targets.Add(target);
            }
        }

        protected TGeneralModel GeneralModel { get; private set; }

        public List<QuestTargetModel> Targets { get; private set; }

        public string Id
        {
            get { return GeneralModel.Id; }
        }

        public IResources Reward
        {
            get { return GeneralModel.Reward; }
        }

        public bool IsComplete
        {
            get { return Targets.TrueForAll(target => target.IsComplete); }
        }
    }
}
