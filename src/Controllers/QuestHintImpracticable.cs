/*
 * Quest hint whose CanPerform is always false; run and ShortDesc are whatever QuestHintBase
 * provides.
 */
namespace Controllers
{
    public class QuestHintImpracticable : QuestHintBase
    {
        public QuestHintImpracticable(Models.QuestTargetModel questTargetModel)
            : base(questTargetModel)
        {
        }

        public override bool CanPerform
        {
            get
            {
                return false;
            }
        }
    }
}
