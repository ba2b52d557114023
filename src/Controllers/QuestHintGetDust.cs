/*
 * Opens the currency purchase dialog in Stardust mode under the "buy_bt" label. CanPerform is
 * inherited from QuestHintBase.
 */
using UIControllers;
using UnityDI;

namespace Controllers
{
    public class QuestHintGetDust : QuestHintBase
    {
        [Dependency]
        public BuyCurrencyUIController BuyCurrencyUIController { private get; set; }

        public QuestHintGetDust(Models.QuestTargetModel questTargetModel) : base(questTargetModel)
        {
        }

        public override void run()
        {
            base.run();
            BuyCurrencyUIController.display(BuyCurrencyUIControllerMode.Stardust);
        }

        public override string ShortDesc
        {
            get
            {
                return "buy_bt";
            }
        }
    }
}
