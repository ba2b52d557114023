using System.Collections.Generic;
using Models;

/// <summary>
/// The gifts sent to the player and the ones the player may send today.
/// </summary>
public interface IGiftsRepository
{
	event GiftsRepositoryInitialized OnInitialized;
	event GiftsRepositoryNewGift OnNewGift;
	event GiftsRepositoryGiftAccepted OnGiftAccepted;
	event GiftsRepositorySendReset OnSendLimitReset;

	List<Gift> getGifts();
	void appendGift(Gift gift);
	void acceptGift(int id);
	void sendGift(string uid);
	List<string> getRecipients();
	void resetSend();
	void cheatResetSend();
	void cheatAddGift();

	int sendLimit { get; }
	int sentCount { get; }
	IResource sendLimitResetPrice { get; }
}
