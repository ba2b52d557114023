// Stands in for the game server's data store: reads gamedata.json into the game's proto classes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using proto.model;
using proto.tuples;
using proto.game.family_0005.packet_0005_02;

namespace GameServer
{
	public class FriendData
	{
		public PFriendInfo info;
		public PUserBase user;
		public PUmap map;
	}

	public class GameData
	{
		public PDict dict;
		public PUser user;
		public PUmap map;
		public PUser new_user;
		public PUmap new_map;
		public List<FriendData> friends;
		// Accounts of the player's social ids kept apart from this one: merging one of them is a conflict until a uid is chosen.
		public Dictionary<string, PMergeUser> accounts = new Dictionary<string, PMergeUser>();
		public string big_friend;
		public int grid_size;
		public double garbage_grow_interval;

		// A union's JSON is {"variance": n, "value": ...}; the type of value for each tag is listed here.
		static readonly Dictionary<string, Type> unionValues = new Dictionary<string, Type> {
			{ "PCost.0", typeof(int) }, { "PCost.1", typeof(int) }, { "PCost.2", typeof(int) }, { "PCost.3", typeof(PReserve) },
			{ "PCost.4", typeof(int) }, { "PCost.5", typeof(str_i) }, { "PCost.6", typeof(int) },
			{ "PObjSpec.0", typeof(PBuilding) }, { "PObjSpec.1", typeof(PAnimal) }, { "PObjSpec.2", typeof(PSeedbed) },
			{ "PObjSpec.3", typeof(PGarbage) }, { "PObjSpec.5", typeof(PDecor) },
			{ "PBuildingState.1", typeof(double) }, { "PBuildingSpec.1", typeof(PBuildingCraft) },
			{ "PAnimalState.1", typeof(double) },
			{ "PSeedbedState.1", typeof(str_time) }, { "PSeedbedState.2", typeof(string) },
			{ "PRequirements.0", typeof(int) }, { "PRequirements.1", typeof(int) },
			{ "PRequirements.2", typeof(str_i) }, { "PRequirements.3", typeof(str_i) },
			{ "PQuestTarget.0", typeof(int) },
			{ "PGift.0", typeof(PCost) }, { "PGift.1", typeof(string) },
			{ "PFrAction.0", typeof(byte) }, { "PFrAction.1", typeof(byte) }, { "PFrAction.2", typeof(byte) },
		};

		public static GameData load(string path)
		{
			var options = new JsonSerializerOptions { IncludeFields = true, ReadCommentHandling = JsonCommentHandling.Skip };
			options.Converters.Add(new UnionConverterFactory());
			return JsonSerializer.Deserialize<GameData>(File.ReadAllText(path), options);
		}

		class UnionConverterFactory : JsonConverterFactory
		{
			public override bool CanConvert(Type type)
			{
				return type.GetField("variance") != null && type.GetField("value") != null;
			}

			public override JsonConverter CreateConverter(Type type, JsonSerializerOptions options)
			{
				return (JsonConverter)Activator.CreateInstance(typeof(UnionConverter<>).MakeGenericType(type));
			}
		}

		class UnionConverter<T> : JsonConverter<T> where T : new()
		{
			public override T Read(ref Utf8JsonReader reader, Type type, JsonSerializerOptions options)
			{
				var element = JsonDocument.ParseValue(ref reader).RootElement;
				var result = new T();
				uint variance = element.GetProperty("variance").GetUInt32();
				type.GetField("variance").SetValue(result, variance);
				Type valueType;
				JsonElement value;
				if (unionValues.TryGetValue(type.Name + "." + variance, out valueType) && element.TryGetProperty("value", out value))
					type.GetField("value").SetValue(result, value.Deserialize(valueType, options));
				return result;
			}

			public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options)
			{
				throw new NotSupportedException();
			}
		}
	}
}
