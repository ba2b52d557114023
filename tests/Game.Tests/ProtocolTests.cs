/*
 * Talks to an in-process server over HTTP with encoded request packets and decodes the replies
 * with the client's own response classes. authorize signs a device in and returns the game path
 * with its session id, which the other requests use. The error test feeds raw replies to
 * ErrorResponse with a recording handler.
 */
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

	/// <summary>
	/// Keeps the decoded packet and any bytes left after it, so a test can read the payload
	/// directly.
	/// </summary>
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

	/// <summary>
	/// Blocks on the HTTP result and returns the reply body raw, undecoded.
	/// </summary>
	byte[] send(string path, IRequestPacket request)
	{
		var content = new ByteArrayContent(PrincePacketToBytesConverter.instance.convert(request));
		return http.PostAsync("http://127.0.0.1:" + server.Port + path, content).Result.Content.ReadAsByteArrayAsync().Result;
	}

	Reply<T> post<T>(string path, IRequestPacket request) where T : IResponsePacket, new()
	{
		var reply = new Reply<T>();
		// handleData must succeed, or the test fails here before the packet is used.
		Assert.True(reply.handleData(send(path, request), out reply.rest));
		return reply;
	}

	string authorize()
	{
		var auth = PMobileAuth.Create("device-1", null, null, PMarketType.Create(PMarketType.GOOGLE), "en_US");
		// The reply must be OK, and its value is the session id put into the game path's query
		// string.
		var reply = post<Packet_0020_02>("/auth", new Packet_0020_01(auth)).packet.value;
		Assert.Equal(PAuthRes.OK, reply.variance);
		return "/game?sid=" + reply.value;
	}

	[Fact]
	public void gameDataBuildsTheModelsDirectory()
	{
		var data = post<Packet_0005_02>(authorize(), new Packet_0005_01(true)).packet;
		// Parsing registers the directory in the container, where it is then resolved.
		new PrinceProtoPDictParser(data.dict).parseDirectory();

		var directory = IoC.IoCContainer.Resolve<Models.ModelsDirectory>();
		Assert.Equal("bl_mill", directory.findCraftByProduct("ra_flour").BuildingKind);
		Assert.Contains("q_rose_wheat", directory.Quests.Keys);
		Assert.Contains("g_first_star", directory.GlobalQuests.Keys);
		Assert.Equal(2, directory.Achievements["gardener"].Count);
		Assert.Equal(3, directory.QuestOwnerLevels["qo_fox"].Count);
	}

	[Fact]
	public void unknownSidAndUnknownObjectReachTheErrorHandlerAsReload()
	{
		authorize();
		var errors = new Errors();
		// A made-up sid, and object id 9999 in a valid session, each come back as an error. Both
		// are expected as client errors that ask for a reload.
		Assert.True(new ErrorResponse { errorHandler = errors }.handleData(send("/game?sid=nobody", new Packet_0005_01(true))));

		string game = authorize();
		Assert.True(new ErrorResponse { errorHandler = errors }.handleData(send(game, new Packet_0010_01(Action.Create(Action.HARVEST_SEEDBED, 9999)))));

		Assert.Equal(new[] { "CLIENT_ERROR: unknown sid", "CLIENT_ERROR: unknown object 9999" }, errors.seen.ConvertAll(e => e.message));
		Assert.All(errors.seen, e => Assert.Equal(ErrorAction.Reload, e.action));
	}
}
