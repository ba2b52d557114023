/*
 * A player's global quest: targets go to the shared quest base, and the global id and description
 * are read through from its general model.
 */
using System.Collections.Generic;
using proto.model;

namespace Models
{
    public class GlobalQuestModel : QuestModelBase<GlobalQuestGeneralModel>
    {
        public GlobalQuestModel(GlobalQuestGeneralModel generalModel, List<PQuestTarget> targets) : base(generalModel, targets)
        {
        }

        public int GlobalId
        {
            get { return GeneralModel.GlobalId; }
        }

        public string GlobalDescription
        {
            get { return GeneralModel.GlobalDescription; }
        }
    }
}
