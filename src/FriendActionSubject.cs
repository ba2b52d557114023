/// <summary>
/// What a player does on a friend's planet.
/// </summary>
public enum FriendActionSubject
{
	ChopGarbage,
	HarvestSeedbed,
	CollectCraftProduct,
	CollectAnimalProduct,
	CollectBuidingReward
}
