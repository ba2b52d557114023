using System;
using System.Collections.Generic;
using System.Net.Http;
using proto;
using proto.model;
using proto.game.family_0000;
using proto.game.family_0005;
using proto.game.family_0010;
using proto.game.family_0020;
using Xunit;
using Action = proto.game.family_0010.packet_0010_01.PAction;

public class ProtocolTests : IDisposable
{
	readonly GameServer.Server server = GameServer.Server.Start(0);
	readonly HttpClient http = new HttpClient();

	public void Dispose()
	{
		http.Dispose();
		server.Dispose();
	}

	class Reply<T> : ProtoAbstractResponse<T> where T : IResponsePacket, new()
	{
		public T packet;
		public byte[] rest;

		protected override void handlePacket(T packet)
		{
			this.packet = packet;
		}
	}

	class Errors : IProtoErrorHandler
	{
		public List<Error> seen = new List<Error>();

		public void handleRequestError(Error error)
		{
			seen.Add(error);
		}

		public void handleResponseError(Error error)
		{
			seen.Add(error);
		}
	}

	byte[] send(string path, IRequestPacket request)
	{
		var content = new ByteArrayContent(PrincePacketToBytesConverter.instance.convert(request));
		return http.PostAsync("http://127.0.0.1:" + server.Port + path, content).Result.Content.ReadAsByteArrayAsync().Result;
	}

	Reply<T> post<T>(string path, IRequestPacket request) where T : IResponsePacket, new()
	{
		var reply = new Reply<T>();
		Assert.True(reply.handleData(send(path, request), out reply.rest));
		return reply;
	}

	string authorize()
	{
		var auth = PMobileAuth.Create("device-1", null, null, PMarketType.Create(PMarketType.GOOGLE), "en_US");
		var reply = post<Packet_0020_02>("/auth", new Packet_0020_01(auth)).packet.value;
		Assert.Equal(PAuthRes.OK, reply.variance);
		return "/game?sid=" + reply.value;
	}

	Reply<Packet_0010_02> act(string game, uint tag, object value)
	{
		return post<Packet_0010_02>(game, new Packet_0010_01(Action.Create(tag, value)));
	}

	[Fact]
	public void gameDataAnswersTheDictionaryOnlyWhenAsked()
	{
		string game = authorize();
		var first = post<Packet_0005_02>(game, new Packet_0005_01(true)).packet;
		Assert.Equal(server.state.dict.quests_info.Count, first.dict.quests_info.Count);
		Assert.Equal("u_prince", first.me.ubase.id);
		Assert.Equal(server.state.map.objects.Count, first.map.objects.Count);
		Assert.InRange(first.server_time, server.state.now - 5, server.state.now);

		Assert.Null(post<Packet_0005_02>(game, new Packet_0005_01(false)).packet.dict);
	}

	[Fact]
	public void gameDataBuildsTheModelsDirectory()
	{
		var data = post<Packet_0005_02>(authorize(), new Packet_0005_01(true)).packet;
		new PrinceProtoPDictParser(data.dict).parseDirectory();

		var directory = IoC.IoCContainer.Resolve<Models.ModelsDirectory>();
		Assert.Equal("bl_mill", directory.findCraftByProduct("ra_flour").BuildingKind);
		Assert.Contains("q_rose_wheat", directory.Quests.Keys);
		Assert.Contains("g_first_star", directory.GlobalQuests.Keys);
		Assert.Equal(2, directory.Achievements["gardener"].Count);
		Assert.Equal(3, directory.QuestOwnerLevels["qo_fox"].Count);
	}

	[Fact]
	public void constructionEndsAfterTheDictionaryBuildTime()
	{
		string game = authorize();
		var bought = (PObj)act(game, Action.NEW_BUILDING, PNewBuilding.Create("bl_house", PPos.Create(10, 10, 0))).packet.res.value;
		Assert.Single(server.state.map.objects, o => o.obj_id == bought.obj_id);

		var started = (PResConstructionBuilding)act(game, Action.CONSTRUCTION_BUILDING, bought.obj_id).packet.res.value;
		Assert.Equal(bought.obj_id, started.rcb_um_event.object_id);
		Assert.InRange(started.rcb_um_event.time - server.state.now, 55, 60);

		var early = post<Packet_0000_00>(game, new Packet_0010_01(Action.Create(Action.COMPLETE_CONSTRUCTION_BUILDING, bought.obj_id))).packet;
		Assert.Equal(Packet_0000_00.CLIENT_ERROR, early.variance);
	}

	[Fact]
	public void harvestReturnsTheCropAsGoodiesAndQuestProgressAsEvents()
	{
		string game = authorize();
		var ripe = server.state.map.objects.Find(o => o.obj_kind == "sb_first" && ((PSeedbed)o.obj_spec.value).sb_state.variance == PSeedbedState.FULLY_GROWN);

		var reply = act(game, Action.HARVEST_SEEDBED, ripe.obj_id);
		Assert.Equal(ripe.obj_id, ((PObj)reply.packet.res.value).obj_id);
		Assert.Equal("fr_wheat", ((PReserve)Assert.Single(reply.packet.goodies).value).reserve_kind);

		var events = new Reply<Packet_0010_00>();
		Assert.True(events.handleData(reply.rest));
		Assert.Contains(events.packet.value, e => e.variance == PUserEvent.EDIT_QUEST && ((PQuest)e.value).qname == "q_rose_wheat");
	}

	[Fact]
	public void paymentIsAnsweredAsAnInvalidReceiptAndCreditsNothing()
	{
		string game = authorize();
		int gold = server.state.user.gold;
		var payment = PMobilePayment.Create("gold_pack_1", "receipt", "transaction-1", false, null);

		var reply = post<Packet_0020_04>(game, new Packet_0020_03(payment)).packet;
		Assert.Equal(Packet_0020_04.RECEPT_NOT_VALID, reply.variance);
		Assert.Equal("transaction-1", reply.value);
		Assert.Equal(gold, server.state.user.gold);
	}

	[Fact]
	public void unknownSidAndUnknownObjectReachTheErrorHandlerAsReload()
	{
		authorize();
		var errors = new Errors();
		Assert.True(new ErrorResponse { errorHandler = errors }.handleData(send("/game?sid=nobody", new Packet_0005_01(true))));

		string game = authorize();
		Assert.True(new ErrorResponse { errorHandler = errors }.handleData(send(game, new Packet_0010_01(Action.Create(Action.HARVEST_SEEDBED, 9999)))));

		Assert.Equal(new[] { "CLIENT_ERROR: unknown sid", "CLIENT_ERROR: unknown object 9999" }, errors.seen.ConvertAll(e => e.message));
		Assert.All(errors.seen, e => Assert.Equal(ErrorAction.Reload, e.action));
	}
}
