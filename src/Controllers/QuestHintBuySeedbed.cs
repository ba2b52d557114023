using Shop;
using UIControllers;

namespace Controllers
{
    /// <summary>
    /// Opens the plants tab of the shop; with no kind given it targets the seedbed kind.
    /// </summary>
    public class QuestHintBuySeedbed : QuestHintBuy
    {
        public QuestHintBuySeedbed(Models.QuestTargetModel questTargetModel)
            : base(questTargetModel)
        {
            setKindIfNeeded();
        }

        public QuestHintBuySeedbed(string kind)
            : base(kind)
        {
            setKindIfNeeded();
        }

        /// <summary>
        /// Both constructors call this because the base may leave Kind empty.
        /// </summary>
        private void setKindIfNeeded()
        {
            if (string.IsNullOrEmpty(this.Kind))
            {
                this.Kind = SeedbedController.Kind;
            }
        }

        protected override ShopTabType ShopTabType
        {
            get
            {
                return ShopTabType.Plants;
            }
        }
    }
}
