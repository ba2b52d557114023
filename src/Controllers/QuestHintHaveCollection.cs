/*
 * Opens the prince-house Collections tab and, when the quest target has a kind, scrolls to that
 * collection's reward; the label is "get_bt".
 */
using UIControllers;
using UnityDI;

namespace Controllers
{
    public class QuestHintHaveCollection : QuestHintBase
    {
        [Dependency]
        public PrinceHouseUIController PrinceHouseUIController { private get; set; }

        public QuestHintHaveCollection(Models.QuestTargetModel questTargetModel) : base(questTargetModel)
        {
        }

        public override void run()
        {
            base.run();
            PrinceHouseUIController.display(PrinceHouseTab.Collections);
            // With an empty kind, the tab opens without scrolling.
            if (this.Kind != string.Empty)
            {
                PrinceHouseUIController.scrollToReward(this.Kind);
            }
        }

        public override string ShortDesc
        {
            get
            {
                return "get_bt";
            }
        }
    }
}
