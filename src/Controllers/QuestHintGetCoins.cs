/*
 * Points the camera at a trader of the quest's kind or, failing that, at any active trader,
 * labelled "earn_coins_bt". CanPerform is inherited, so it is true only when at least one trader
 * exists.
 */
using Models;
using IoC;
using UIControllers;
using UnityDI;

namespace Controllers
{
    public class QuestHintGetCoins : QuestHintFindObject<TraderController>
    {
        [Dependency]
        public OrdersUIController OrdersUIController { private get; set; }

        public QuestHintGetCoins(QuestTargetModel questTargetModel) : base(questTargetModel)
        {
        }

        public QuestHintGetCoins(string kind) : base(kind)
        {
        }

        protected override void addPredicates()
        {
            base.addPredicates();
            predicates.Add(candidate =>
            {
                // Every non-null candidate is a TraderController, so this fallback returns all
                // active traders whenever none matches the kind.
                return candidate is TraderController;
            });
        }

        public override string ShortDesc
        {
            get
            {
                return "earn_coins_bt";
            }
        }
    }
}
