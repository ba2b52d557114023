/*
 * Keeps the player's gift state on the client and exchanges it with the game server through paired
 * request and response classes. initialize fills the gift list, today's recipients, the send
 * limit, the sent count and the reset price from the user and reference packets, then raises
 * OnInitialized. acceptGift and sendGift send packets; accepting removes the gift only when the
 * server response arrives, but sending updates recipients and sentCount at once, before the reply.
 * The cheat calls reset the counters locally or ask the server to add a gift and then fetch events
 * again. The lists handed out by the getters are the same lists this class changes.
 */
using System.Collections.Generic;

using Debug = UnityEngine.Debug;

using proto.model;
using proto.game.family_0030;
using packet_0030_01 = proto.game.family_0030.packet_0030_01;
using proto.game.family_0001;
using PAction = proto.game.family_0001.PAction;

using Events;

using Models;

public class GiftsProtoRepository : IGiftsRepository
{
	private List<Gift> gifts = new List<Gift>();
	private List<string> recipients = new List<string>();

	/// <summary>
	/// Sends a Send event carrying the recipient uid; its response does nothing, so the local
	/// counters are the only record on the client.
	/// </summary>
	private class SendGiftRequest: PrinceProtoGameRequest<Packet_0030_01, SendGiftResponse>
	{
		public void run(string uid)
		{
			run(new Packet_0030_01(packet_0030_01.PAction.Create((uint)Packet_0030_01.EventType.Send, uid)));
		}
	}
		
	private class SendGiftResponse: PrinceProtoBaseResponse<Packet_0030_02>
	{
		protected override void handlePacket(Packet_0030_02 packet)
		{
		}
	}

	/// <summary>
	/// Holds the repository and the gift so that createResponse can pass both to the response,
	/// which has no other way to reach them.
	/// </summary>
	private class AcceptGiftRequest: PrinceProtoGameRequest<Packet_0030_01, AcceptGiftResponse>
	{
		private GiftsProtoRepository repository;
		private Gift gift;

		public AcceptGiftRequest(GiftsProtoRepository repository)
		{
			this.repository = repository;
		}

		/// <summary>
		/// Called by the base request to build the response; copies the gift and repository in, so
		/// run(gift) must set gift before the request is sent.
		/// </summary>
		protected override AcceptGiftResponse createResponse()
		{
			AcceptGiftResponse response = base.createResponse();
			response.gift = gift;
			response.repository = repository;
			return response;
		}
			
		public void run(Gift gift)
		{
			this.gift = gift;
			run(new Packet_0030_01(packet_0030_01.PAction.Create((uint)Packet_0030_01.EventType.Accept, gift.id)));
		}
	}

	private class AcceptGiftResponse: PrinceProtoBaseResponse<Packet_0030_02>
	{
		public Gift gift;
		public GiftsProtoRepository repository;

		/// <summary>
		/// Converts the cost list in the reply into the gift's resources, then drops the gift from
		/// the repository list and notifies listeners with the filled-in gift.
		/// </summary>
		protected override void handlePacket(Packet_0030_02 packet)
		{
			gift.resources = ResourcesFactory.ResourcesOfPCost(packet.value.value as List<PCost>);
			repository.gifts.Remove(gift);
			// Copying the event to a local first keeps the null check and the call on the same
			// delegate, even if a listener unsubscribes in between.
			var handler = repository.OnGiftAccepted;
			if(handler != null) handler(gift);
		}
	}

	private class CheatResetGiftsRequest: PrinceProtoGameRequest<Packet_0001_01, CheatResetGiftsResponse>
	{
		public void run()
		{
			run(new Packet_0001_01(PAction.Create((uint)Packet_0001_01.EventType.CheatResetGifts, null)));
		}
	}
		
	private class CheatResetGiftsResponse: PrinceProtoBaseResponse<Packet_0001_02>
	{
		protected override void handlePacket(Packet_0001_02 packet)
		{
		}
	}

	private class CheatAddGiftRequest: PrinceProtoGameRequest<Packet_0001_01, CheatAddGiftResponse>
	{
		public void run()
		{
			run(new Packet_0001_01(PAction.Create((uint)Packet_0001_01.EventType.CheatAddGift, null)));
		}
	}

	private class CheatAddGiftResponse: PrinceProtoBaseResponse<Packet_0001_02>
	{
		/// <summary>
		/// The server adds the gift on its side, so fetching events again is how the new gift
		/// reaches the client.
		/// </summary>
		protected override void handlePacket(Packet_0001_02 packet)
		{
			new FetchEventsRequest().run();
		}
	}

    #region IGiftsRepository implementation

    public event GiftsRepositoryInitialized OnInitialized;
    public event GiftsRepositoryNewGift OnNewGift;
    public event GiftsRepositoryGiftAccepted OnGiftAccepted;
    public event GiftsRepositorySendReset OnSendLimitReset;

    public List<Gift> getGifts()
	{
		return gifts;
	}

    public void appendGift(Gift gift)
    {
        gifts.Add(gift);

        var handler = OnNewGift;
        if (handler != null) handler();
    }

	public void acceptGift(int id)
	{
		// Looks up the gift by id in the local list; the list keeps it until the server reply
		// removes it.
		new AcceptGiftRequest(this).run(gifts.Find(gift => gift.id == id));
	}

	public void sendGift(string uid)
	{
		// Both recipient and count are recorded before the request goes out, with no check against
		// sendLimit here.
		recipients.Add(uid);
		sentCount++;

		new SendGiftRequest().run(uid);
	}

	public int sendLimit
    {
        get;
        private set;
    }

    public int sentCount
    {
        get;
        private set;
    }

    public IResource sendLimitResetPrice
    {
        get;
        private set;
    }

	public List<string> getRecipients()
	{
		return recipients;
	}

	private void internalResetSend()
	{
		sentCount = 0;

		var handler = OnSendLimitReset;
		if(handler != null) handler();
	}

	public void resetSend()
	{
		internalResetSend();
	}

    /// <summary>
    /// Clears the recipients as well as the count, unlike resetSend, and also asks the server to
    /// reset.
    /// </summary>
    public void cheatResetSend()
	{
		recipients.Clear();
		internalResetSend();

		new CheatResetGiftsRequest().run();
	}

	public void cheatAddGift()
	{
		new CheatAddGiftRequest().run();
	}

	#endregion

	public void initialize(PUser user, PReferencesInfo references)
	{
		// Clearing first means a second initialize replaces the state instead of adding
		// duplicates.
		gifts.Clear();
		recipients.Clear();

		foreach(PUserGift gift in user.gifts)
		{
			gifts.Add(new Gift((int)gift.gift_id, gift.gift_sender_id));
		}

		recipients.AddRange(user.gifts_today_sent_0);

		sendLimit = (int)references.gift_limits_0;
		sentCount = (int)user.gifts_today_sent_1;

		sendLimitResetPrice = ResourcesFactory.ResourceOfPCost(references.gift_buy_price);

		var handler = OnInitialized;
		if(handler != null) handler();
	}
}
