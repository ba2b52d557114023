/*
 * Opens the prince-house window on its Collections tab and, when the quest target has a kind,
 * scrolls to that collection; the label is "collect_bt".
 */
using UIControllers;
using UnityDI;

namespace Controllers
{
    public class QuestHintGetCollectionElements : QuestHintBase
    {
        [Dependency]
        public PrinceHouseUIController PrinceHouseUIController { private get; set; }

        public QuestHintGetCollectionElements(Models.QuestTargetModel questTargetModel) : base(questTargetModel)
        {

        }

        public override void run()
        {
            base.run();
            PrinceHouseUIController.display(PrinceHouseTab.Collections);

            // With an empty kind, the tab opens without scrolling.
            if (this.Kind != string.Empty)
            {
                PrinceHouseUIController.scrollToCollection(this.Kind);
            }
        }

        public override string ShortDesc
        {
            get
            {
                return "collect_bt";
            }
        }
    }
}
