using proto.model;

namespace Models
{
    /// <summary>
    /// What a quest target asks for: Count times Action on things of Kind.
    /// </summary>
    public class QuestTargetGeneralModel
    {
        public string Id { get; private set; }
        public QuestTargetAction Action { get; private set; }
        public string Kind { get; private set; }
        public int Count { get; private set; }

        /// <summary>
        /// Null when the target cannot be bought out.
        /// </summary>
        public IResource ForceCompletePrice { get; private set; }

        public static QuestTargetGeneralModel ofPQuestTargetInfo(PQuestTargetInfo source)
        {
            QuestTargetGeneralModel result = new QuestTargetGeneralModel();
            result.Id = source.qti_name;
            if (source.qti_action != null)
            {
                result.Action = (QuestTargetAction)source.qti_action.variance;
            }
            result.Kind = source.qti_kind;
            result.Count = source.qti_count;
            if (source.qti_buy_finish != null && source.qti_buy_finish.Count > 0)
            {
                result.ForceCompletePrice = ResourcesFactory.ResourceOfPCost(source.qti_buy_finish[0]);
            }
            return result;
        }
    }
}
