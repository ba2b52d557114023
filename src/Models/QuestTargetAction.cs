/*
 * Actions that a quest target can name, such as clearing garbage, buying, planting, harvesting,
 * feeding, crafting, selling or sending resources, gathering dust and coins, and social goals.
 * Several members with the Fr prefix pair with the unprefixed action of the same name. Values are
 * implicit from 0 in declaration order, so inserting a member shifts every later value.
 */
namespace Models
{
  public enum QuestTargetAction
  {
    DecResourceGarbage,
    BuyBuilding,
    FinishBuilding,
    BuySeedbed,
    PlantPlant,
    HarvestPlant,
    SellFruit,
    BuyAnimal,
    FeedAnimal,
    MakeRare,
    GetRare,
    HaveRare,
    SellRare,
    GetDust,
    HaveDust,
    GetCoins,
    HaveCoins,
    KickWood,
    DropWood,
    KickThorn,
    DropThorn,
    KickStone,
    DropStone,
    GetCollectionElements,
    RecieveCollectionReward,
    EatingRewardAnimal,
    SendRare,
    SendFruits,
    SendDust,
    SendCoins,
    FrDecResourceGarbage,
    FrKickWood,
    FrDropWood,
    FrKickThorn,
    FrDropThorn,
    FrKickStone,
    FrDropStone,
    FrHarvestPlant,
    FrMakeRare,
    FrEatingRewardAnimal,
    FrFinishBuilding,
    HaveFriends,
    ReachLevel,
    BuyDecor,
    HaveDecor,
    FinishOrder,
    SpendDust,
    SendGift,
    VisitFriend,
    HelpFriend,
    VisitProf,
    HelpProf,
    UpgradeWarehouse,
    FinishGlobals,
    UnlockExpansion,
    CraftFishing,
    CraftFishingFinish,
    FrCraftFishingFinish,
    FreeGold
  };
}
