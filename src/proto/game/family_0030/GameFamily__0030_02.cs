/*
 * Encodes and decodes game messages and the model records inside them as little-endian binary, and
 * each type's static Read consumes fields in exactly the order its Write emits them. Request
 * packets set a family and subfamily on the BinaryBuffer before writing their payload. Response
 * packets report their family and subfamily through properties and fill their fields by chaining
 * nested Read calls. Choice types write a one-byte tag, then the payload for that case, and throw
 * on an unknown tag. Optional fields use a 1/0 presence byte, and lists use a 16-bit count
 * followed by the elements.
 */
using System;
using System.IO;
using System.Collections.Generic;

#pragma warning disable 109
// ReSharper disable CheckNamespace
namespace proto.game.family_0030
{
	/// <summary>
	/// Response for family 0x0030, subfamily 0x02. Its whole payload is one PResAction, so Read
	/// only delegates and leaves the reader just past that record.
	/// </summary>
	public class Packet_0030_02: IResponsePacket
	{
		/// <summary>
		/// Null until Read runs; each Read call replaces it with a freshly decoded record.
		/// </summary>
		public packet_0030_02.PResAction value;

		
		public Packet_0030_02() {}

		public int Family { get { return 0x0030; } }
		public int SubFamily { get { return 0x02; } }
		public void Read(BinaryReader buf)
		{
			this.value = packet_0030_02.PResAction.Read(buf);
		}

	}
}
namespace proto.game.family_0030.packet_0030_01
{
	/// <summary>
	/// Request payload with two cases: tag 0 (SEND_GIFT) carries a length-prefixed string and tag 1
	/// (ACCEPT_GIFT) carries a four-byte integer. Unlike Packet_0050_01, its Write sets no family
	/// or subfamily on the buffer.
	/// </summary>
	public class PAction: IRequestPacket
	{
		public const uint ACCEPT_GIFT = 0x1;
		public const uint SEND_GIFT = 0x0;
		
		public uint variance;
		/// <summary>
		/// Holds a string for tag 0 or a boxed int for tag 1. Its runtime type has to match
		/// variance, or Write fails in the matching case.
		/// </summary>
		public object value;

		public PAction() {}
		public static PAction Create(uint variance, object value)
		{
			return new PAction(){variance = variance, value = value};
		}
		public void Write(BinaryBuffer buf)
		{
			// The tag byte is written before the switch checks variance, so an unknown variance
			// throws after one byte has already gone into the buffer.
			buf.writer.Write((byte)variance);
			switch(variance)
			{
				case 0x0:
					// The as cast yields null when value is not a string, and
					// BinaryWriter.Write(string) throws ArgumentNullException on null.
					buf.writer.Write((value as string));
					break;
				case 0x1:
					// The cast unboxes, so value must hold a boxed int. A boxed uint or long
					// throws InvalidCastException here.
					buf.writer.Write((Int32)(value));
					break;
				default:
					throw new Exception("Packet incorrect");
			}
		}

		/// <summary>
		/// Mirrors Write: reads the tag byte, then only the payload that this case defines, and
		/// rejects any other tag.
		/// </summary>
		public static PAction Read(BinaryReader buf)
		{
			var value = new PAction();
			value.variance = (uint)buf.ReadByte();
			switch(value.variance)
			{
				case 0x0:
					// ReadString consumes the 7-bit encoded length prefix produced by
					// BinaryWriter.Write(string), then that many UTF-8 bytes.
					value.value = buf.ReadString();	
					break;
				case 0x1:
					// This branch stores the four bytes as a boxed Int32, so code that reads value
					// back must unbox it as int, not uint.
					value.value = buf.ReadInt32();	
					break;
				default:
					throw new Exception("Packet incorrect");
			}
			return value;
		}
	}

}

namespace proto.game.family_0030.packet_0030_02
{
	/// <summary>
	/// Response record in which tag 0 (RES_SEND_GIFT) carries nothing and tag 1 (RES_ACCEPT_GIFT)
	/// carries a list of PCost. After Read, case 0 leaves value null, while case 1 always yields a
	/// list, which may be empty.
	/// </summary>
	public class PResAction: IRequestPacket
	{
		public const uint RES_ACCEPT_GIFT = 0x1;
		public const uint RES_SEND_GIFT = 0x0;
		
		public uint variance;
		public object value;

		public PResAction() {}
		public static PResAction Create(uint variance, object value)
		{
			return new PResAction(){variance = variance, value = value};
		}
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write((byte)variance);
			switch(variance)
			{
				case 0x0:
					break;
				case 0x1:
					// Any value that is not a List<PCost>, null included, is written as count 0. A
					// reader therefore gets an empty list back rather than the original object.
					if (!(value is List<model.PCost>)) {
						buf.writer.Write((Int16)0);
					}
					else
					{
						// The count is cast to Int16 but read back as UInt16, and both have the
						// same two bytes. A list of 40000 items writes -25536 and reads back as
						// 40000.
						buf.writer.Write((Int16)((value as List<model.PCost>).Count));
						for(var i = 0; i < (value as List<model.PCost>).Count; i++)
						{
							(value as List<model.PCost>)[i].Write(buf);
						}
					}
					break;
				default:
					throw new Exception("Packet incorrect");
			}
		}

		public static PResAction Read(BinaryReader buf)
		{
			var value = new PResAction();
			value.variance = (uint)buf.ReadByte();
			switch(value.variance)
			{
				case 0x0:
					break;
				case 0x1:
				// The unsigned count gives 0 to 65535 elements. It also sets the list's initial
				// capacity before any element is read.
				var vector0_size = (int)buf.ReadUInt16();
				value.value = new List<model.PCost>(vector0_size);
				for(var i=0;i<vector0_size;i++)
				{
					(value.value as List<model.PCost>).Add(model.PCost.Read(buf));
				}
				break;
				default:
					throw new Exception("Packet incorrect");
			}
			return value;
		}
	}

}

namespace proto.game.family_0050
{
	/// <summary>
	/// Request for family 0x0050, subfamily 0x01, whose payload is only the friend id string.
	/// </summary>
	public class Packet_0050_01: IRequestPacket
	{
		public string friend_id;

		public Packet_0050_01(string friend_id)
		{
			this.friend_id = friend_id;
		}
		public void Write(BinaryBuffer buf)
		{
			// The routing codes are set as fields on the buffer rather than written through
			// buf.writer, and they are assigned before the payload is written.
			buf.family = 0x0050;
			buf.subfamily = 0x01;
			buf.writer.Write(friend_id);
		}
	}

	
	/// <summary>
	/// Response for 0x0050/0x02 that holds a friend's user record and map, followed by flags and
	/// counters. Read is strictly sequential, so a size mismatch in any nested Read shifts every
	/// later field.
	/// </summary>
	public class Packet_0050_02: IResponsePacket
	{
		public model.PUserBase friend;
		public model.PUmap friend_map;
		public bool friend_is_like_me;
		public UInt32 friend_likes_amount;
		public UInt32 friend_actions_amount;
		public double server_time;

		
		public Packet_0050_02() {}

		public int Family { get { return 0x0050; } }
		public int SubFamily { get { return 0x02; } }
		public void Read(BinaryReader buf)
		{
			this.friend = model.PUserBase.Read(buf);
			this.friend_map = model.PUmap.Read(buf);
			this.friend_is_like_me = buf.ReadBoolean();
			// friend_likes_amount is stored as UInt32 but travels as two bytes, so after Read it
			// holds only 0 to 65535.
			this.friend_likes_amount = (UInt32)buf.ReadUInt16();
			// friend_actions_amount travels as a single byte, so after Read it holds 0 to 255.
			this.friend_actions_amount = (UInt32)buf.ReadByte();
			// server_time is an eight-byte IEEE double and is the last field of this response.
			this.server_time = buf.ReadDouble();
		}

	}

	
	/// <summary>
	/// Request for 0x0050/0x03 that carries a friend id and a PFriendAction, written in that order.
	/// </summary>
	public class Packet_0050_03: IRequestPacket
	{
		public string friend_id;
		public model.PFriendAction friend_action;

		public Packet_0050_03(string friend_id, model.PFriendAction friend_action)
		{
			this.friend_id = friend_id;
			this.friend_action = friend_action;
		}
		public void Write(BinaryBuffer buf)
		{
			buf.family = 0x0050;
			buf.subfamily = 0x03;
			buf.writer.Write(friend_id);
			// There is no presence byte, so friend_action must be set. A null one throws
			// NullReferenceException here, after friend_id has already been written.
			friend_action.Write(buf);
		}
	}

	
	/// <summary>
	/// Response for 0x0050/0x04 whose payload is a counted list of PCost items. An empty response
	/// still carries the two-byte count, and goodies then becomes an empty list, not null.
	/// </summary>
	public class Packet_0050_04: IResponsePacket
	{
		public List<model.PCost> goodies;

		
		public Packet_0050_04() {}

		public int Family { get { return 0x0050; } }
		public int SubFamily { get { return 0x04; } }
		public void Read(BinaryReader buf)
		{
			var vector0_size = (int)buf.ReadUInt16();
			this.goodies = new List<model.PCost>(vector0_size);
			for(var i=0;i<vector0_size;i++)
			{
				this.goodies.Add(model.PCost.Read(buf));
			}
		}

	}
}
namespace proto.model
{
	/// <summary>
	/// Fixed-layout record: a length-prefixed kind string followed by two four-byte integers, with
	/// no tags or optional parts.
	/// </summary>
	public class PAchievement: IRequestPacket
	{
		public string achv_kind;
		public Int32 achv_level;
		public Int32 achv_points;

		public PAchievement() {}
		public static PAchievement Create(string achv_kind, Int32 achv_level, Int32 achv_points)
		{
			return new PAchievement(){achv_kind = achv_kind, achv_level = achv_level, achv_points = achv_points};
		}
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write(achv_kind);
			buf.writer.Write(achv_level);
			buf.writer.Write(achv_points);
		}

		public static PAchievement Read(BinaryReader buf)
		{
			// Object-initializer members are evaluated in textual order, so these reads consume
			// the stream in the same order that Write emitted the fields.
			return new PAchievement()
			{
				achv_kind = buf.ReadString(),
				achv_level = buf.ReadInt32(),
				achv_points = buf.ReadInt32()
			};
		}
	}

	
	/// <summary>
	/// Tag-only value: the whole record is one byte holding variance, and the constants 0x00 to
	/// 0x3a name the cases. Neither Write nor Read checks the value against them, so Read passes
	/// any byte through unchanged.
	/// </summary>
	public class PAction: IRequestPacket
	{
		public const uint AC_FREE_GOLD = 0x3a;
		public const uint AC_FR_CRAFT_FISHING_FINISH = 0x39;
		public const uint AC_CRAFT_FISHING_FINISH = 0x38;
		public const uint AC_CRAFT_FISHING = 0x37;
		public const uint AC_UNLOCK_EXPANSION = 0x36;
		public const uint AC_FINISH_GLOBALS = 0x35;
		public const uint AC_UPGRADE_WAREHOUSE = 0x34;
		public const uint AC_HELP_PROF = 0x33;
		public const uint AC_VISIT_PROF = 0x32;
		public const uint AC_HELP_FRIEND = 0x31;
		public const uint AC_VISIT_FRIEND = 0x30;
		public const uint AC_SEND_GIFT = 0x2f;
		public const uint AC_SPEND_DUST = 0x2e;
		public const uint AC_FINISH_ORDER = 0x2d;
		public const uint AC_HAVE_DECOR = 0x2c;
		public const uint AC_BUY_DECOR = 0x2b;
		public const uint AC_REACH_LEVEL = 0x2a;
		public const uint AC_HAVE_FRIENDS = 0x29;
		public const uint AC_FR_FINISH_BUILDING = 0x28;
		public const uint AC_FR_EATING_REWARD_ANIMAL = 0x27;
		public const uint AC_FR_MAKE_RARE = 0x26;
		public const uint AC_FR_HARVEST_PLANT = 0x25;
		public const uint AC_FR_DROP_STONE = 0x24;
		public const uint AC_FR_KICK_STONE = 0x23;
		public const uint AC_FR_DROP_THORN = 0x22;
		public const uint AC_FR_KICK_THORN = 0x21;
		public const uint AC_FR_DROP_WOOD = 0x20;
		public const uint AC_FR_KICK_WOOD = 0x1f;
		public const uint AC_FR_DEC_RESOURCE_GARBAGE = 0x1e;
		public const uint AC_SEND_COINS = 0x1d;
		public const uint AC_SEND_DUST = 0x1c;
		public const uint AC_SEND_FRUITS = 0x1b;
		public const uint AC_SEND_RARE = 0x1a;
		public const uint AC_EATING_REWARD_ANIMAL = 0x19;
		public const uint AC_RECIEVE_COLLECTION_REWARD = 0x18;
		public const uint AC_GET_COLLECTION_ELEMENTS = 0x17;
		public const uint AC_DROP_STONE = 0x16;
		public const uint AC_KICK_STONE = 0x15;
		public const uint AC_DROP_THORN = 0x14;
		public const uint AC_KICK_THORN = 0x13;
		public const uint AC_DROP_WOOD = 0x12;
		public const uint AC_KICK_WOOD = 0x11;
		public const uint AC_HAVE_COINS = 0x10;
		public const uint AC_GET_COINS = 0xf;
		public const uint AC_HAVE_DUST = 0xe;
		public const uint AC_GET_DUST = 0xd;
		public const uint AC_SELL_RARE = 0xc;
		public const uint AC_HAVE_RARE = 0xb;
		public const uint AC_GET_RARE = 0xa;
		public const uint AC_MAKE_RARE = 0x9;
		public const uint AC_FEED_ANIMAL = 0x8;
		public const uint AC_BUY_ANIMAL = 0x7;
		public const uint AC_SELL_FRUIT = 0x6;
		public const uint AC_HARVEST_PLANT = 0x5;
		public const uint AC_PLANT_PLANT = 0x4;
		public const uint AC_BUY_SEEDBED = 0x3;
		public const uint AC_FINISH_BUILDING = 0x2;
		public const uint AC_BUY_BUILDING = 0x1;
		public const uint AC_DEC_RESOURCE_GARBAGE = 0x0;
		
		public uint variance;

		public PAction() {}
		public static PAction Create(uint variance)
		{
			return new PAction(){variance = variance};
		}
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write((byte)variance);
		}

		public static PAction Read(BinaryReader buf)
		{
			return new PAction()
			{
				variance = (uint)buf.ReadByte()
			};
		}
	}

	
	/// <summary>
	/// Three-case record: MESSAGE (0) carries a string, DEFAULT (1) carries nothing and COST (2)
	/// carries one PCost.
	/// </summary>
	public class PAlinkEvent: IRequestPacket
	{
		public const uint COST = 0x2;
		public const uint DEFAULT = 0x1;
		public const uint MESSAGE = 0x0;
		
		public uint variance;
		public object value;

		public PAlinkEvent() {}
		public static PAlinkEvent Create(uint variance, object value)
		{
			return new PAlinkEvent(){variance = variance, value = value};
		}
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write((byte)variance);
			switch(variance)
			{
				case 0x0:
					buf.writer.Write((value as string));
					break;
				case 0x1:
					break;
				// value must be a PCost here. Any other object makes the as cast yield null, and
				// the Write call then throws NullReferenceException.
				case 0x2:
					(value as PCost).Write(buf);
					break;
				default:
					throw new Exception("Packet incorrect");
			}
		}

		public static PAlinkEvent Read(BinaryReader buf)
		{
			var value = new PAlinkEvent();
			value.variance = (uint)buf.ReadByte();
			switch(value.variance)
			{
				case 0x0:
					value.value = buf.ReadString();	
					break;
				// DEFAULT reads nothing, so value stays null after Read.
				case 0x1:
					break;
				case 0x2:
					value.value = PCost.Read(buf);	
					break;
				default:
					throw new Exception("Packet incorrect");
			}
			return value;
		}
	}

	
	/// <summary>
	/// Animal record: its PAnimalState comes first, then an optional stardust count encoded as a
	/// presence byte followed, when present, by four bytes.
	/// </summary>
	public class PAnimal: IRequestPacket
	{
		public PAnimalState a_state;
		public Int32? a_stardust;

		public PAnimal() {}
		public static PAnimal Create(PAnimalState a_state, Int32? a_stardust)
		{
			return new PAnimal(){a_state = a_state, a_stardust = a_stardust};
		}
		public void Write(BinaryBuffer buf)
		{
			a_state.Write(buf);
			if(a_stardust != null) {
				buf.writer.Write((byte)1);
				buf.writer.Write((Int32)(a_stardust.Value));
			}
			else
			{
				buf.writer.Write((byte)0);
			}
		}

		public static PAnimal Read(BinaryReader buf)
		{
			var value = new PAnimal();
			value.a_state = PAnimalState.Read(buf);
			// Only a presence byte of exactly 1 means present. A 0, or any other byte, leaves
			// a_stardust null and does not consume the four integer bytes.
			if(buf.ReadByte() == 1) {
				value.a_stardust = (Int32?)buf.ReadInt32();
			} else {
				value.a_stardust = null;
			}
			return value;
		}
	}

	
	/// <summary>
	/// Catalogue entry for an animal kind. Write and Read walk the same sequence: kind, two sizes,
	/// the unlock tuple list, the price list, a single food cost, food time, the reward list, the
	/// buy flag and order.
	/// </summary>
	public class PAnimalInfo: IRequestPacket
	{
		public string ai_kind;
		public Int32 ai_size_0;
		public Int32 ai_size_1;
		public List<proto.tuples.i_i> ai_level_unlock;
		public List<PCost> ai_price;
		public PCost ai_food;
		public double ai_food_time;
		public List<PCost> ai_food_reward;
		public bool ai_can_buy;
		public Int32 ai_order;

		public PAnimalInfo() {}
		public static PAnimalInfo Create(string ai_kind, Int32 ai_size_0, Int32 ai_size_1, List<proto.tuples.i_i> ai_level_unlock, List<PCost> ai_price, PCost ai_food, double ai_food_time, List<PCost> ai_food_reward, bool ai_can_buy, Int32 ai_order)
		{
			return new PAnimalInfo(){ai_kind = ai_kind, ai_size_0 = ai_size_0, ai_size_1 = ai_size_1, ai_level_unlock = ai_level_unlock, ai_price = ai_price, ai_food = ai_food, ai_food_time = ai_food_time, ai_food_reward = ai_food_reward, ai_can_buy = ai_can_buy, ai_order = ai_order};
		}
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write(ai_kind);
			buf.writer.Write(ai_size_0);
			buf.writer.Write(ai_size_1);
			// A null list is sent as count 0, so after a round trip it becomes an empty list,
			// never null.
			if (ai_level_unlock == null) {
				buf.writer.Write((Int16)0);
			} else {
				buf.writer.Write((Int16)(ai_level_unlock.Count));
				for(var i = 0; i < ai_level_unlock.Count; i++)
				{
					ai_level_unlock[i].Write(buf);
				}
			}
			if (ai_price == null) {
				buf.writer.Write((Int16)0);
			} else {
				buf.writer.Write((Int16)(ai_price.Count));
				for(var i = 0; i < ai_price.Count; i++)
				{
					ai_price[i].Write(buf);
				}
			}
			// ai_food is a single non-optional PCost, so it must be set; Write calls it with no
			// null check.
			ai_food.Write(buf);
			buf.writer.Write(ai_food_time);
			if (ai_food_reward == null) {
				buf.writer.Write((Int16)0);
			} else {
				buf.writer.Write((Int16)(ai_food_reward.Count));
				for(var i = 0; i < ai_food_reward.Count; i++)
				{
					ai_food_reward[i].Write(buf);
				}
			}
			buf.writer.Write(ai_can_buy);
			buf.writer.Write(ai_order);
		}

		public static PAnimalInfo Read(BinaryReader buf)
		{
			var value = new PAnimalInfo();
			value.ai_kind = buf.ReadString();
			value.ai_size_0 = buf.ReadInt32();
			value.ai_size_1 = buf.ReadInt32();
			// Each list is fully read before the next field. Lists cannot be reordered here
			// without making the same change in Write.
			var vector0_size = (int)buf.ReadUInt16();
			value.ai_level_unlock = new List<proto.tuples.i_i>(vector0_size);
			for(var i=0;i<vector0_size;i++)
			{
				value.ai_level_unlock.Add(proto.tuples.i_i.Read(buf));
			}
			var vector1_size = (int)buf.ReadUInt16();
			value.ai_price = new List<PCost>(vector1_size);
			for(var i=0;i<vector1_size;i++)
			{
				value.ai_price.Add(PCost.Read(buf));
			}
			value.ai_food = PCost.Read(buf);
			value.ai_food_time = buf.ReadDouble();
			var vector2_size = (int)buf.ReadUInt16();
			value.ai_food_reward = new List<PCost>(vector2_size);
			for(var i=0;i<vector2_size;i++)
			{
				value.ai_food_reward.Add(PCost.Read(buf));
			}
			value.ai_can_buy = buf.ReadBoolean();
			value.ai_order = buf.ReadInt32();
			return value;
		}
	}

	
	/// <summary>
	/// Animal feeding state: HUNGRY (0) and WELL_FED (2) carry nothing, while EATING (1) carries an
	/// eight-byte double.
	/// </summary>
	public class PAnimalState: IRequestPacket
	{
		public const uint WELL_FED = 0x2;
		public const uint EATING = 0x1;
		public const uint HUNGRY = 0x0;
		
		public uint variance;
		public object value;

		public PAnimalState() {}
		public static PAnimalState Create(uint variance, object value)
		{
			return new PAnimalState(){variance = variance, value = value};
		}
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write((byte)variance);
			switch(variance)
			{
				case 0x0:
					break;
				case 0x1:
					// Unboxing requires value to be a boxed double. A boxed float or int throws
					// InvalidCastException.
					buf.writer.Write((Double)(value));
					break;
				case 0x2:
					break;
				default:
					throw new Exception("Packet incorrect");
			}
		}

		public static PAnimalState Read(BinaryReader buf)
		{
			var value = new PAnimalState();
			value.variance = (uint)buf.ReadByte();
			switch(value.variance)
			{
				case 0x0:
					break;
				case 0x1:
					// Only EATING sets value, to a boxed double; the other two cases leave it
					// null.
					value.value = buf.ReadDouble();	
					break;
				case 0x2:
					break;
				default:
					throw new Exception("Packet incorrect");
			}
			return value;
		}
	}

	
	/// <summary>
	/// Board order record: a PReserve, a bool written as one byte, then an optional cooldown double
	/// behind a presence byte.
	/// </summary>
	public class PBoardOrder: IRequestPacket
	{
		public PReserve bo_reserve;
		public bool bo_reward_stardust;
		public double? bo_cooldown;

		public PBoardOrder() {}
		public static PBoardOrder Create(PReserve bo_reserve, bool bo_reward_stardust, double? bo_cooldown)
		{
			return new PBoardOrder(){bo_reserve = bo_reserve, bo_reward_stardust = bo_reward_stardust, bo_cooldown = bo_cooldown};
		}
		public void Write(BinaryBuffer buf)
		{
			bo_reserve.Write(buf);
			buf.writer.Write(bo_reward_stardust);
			// A null cooldown is written as a single 0 byte and reads back as null. A set value
			// takes nine bytes: the presence byte plus the double.
			if(bo_cooldown != null) {
				buf.writer.Write((byte)1);
				buf.writer.Write((Double)(bo_cooldown.Value));
			}
			else
			{
				buf.writer.Write((byte)0);
			}
		}

		public static PBoardOrder Read(BinaryReader buf)
		{
			var value = new PBoardOrder();
			value.bo_reserve = PReserve.Read(buf);
			value.bo_reward_stardust = buf.ReadBoolean();
			if(buf.ReadByte() == 1) {
				value.bo_cooldown = (Double?)buf.ReadDouble();
			} else {
				value.bo_cooldown = null;
			}
			return value;
		}
	}

	
	/// <summary>
	/// Placed building: level, then PBuildingState, then PBuildingSpec, then optional stardust. The
	/// two nested records have no presence byte and must be non-null to write.
	/// </summary>
	public class PBuilding: IRequestPacket
	{
		public Int32 b_level;
		public PBuildingState b_state;
		public PBuildingSpec b_spec;
		public Int32? b_stardust;

		public PBuilding() {}
		public static PBuilding Create(Int32 b_level, PBuildingState b_state, PBuildingSpec b_spec, Int32? b_stardust)
		{
			return new PBuilding(){b_level = b_level, b_state = b_state, b_spec = b_spec, b_stardust = b_stardust};
		}
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write(b_level);
			b_state.Write(buf);
			b_spec.Write(buf);
			if(b_stardust != null) {
				buf.writer.Write((byte)1);
				buf.writer.Write((Int32)(b_stardust.Value));
			}
			else
			{
				buf.writer.Write((byte)0);
			}
		}

		public static PBuilding Read(BinaryReader buf)
		{
			var value = new PBuilding();
			value.b_level = buf.ReadInt32();
			value.b_state = PBuildingState.Read(buf);
			value.b_spec = PBuildingSpec.Read(buf);
			// As in PAnimal, only a byte of exactly 1 makes Read consume the following Int32.
			if(buf.ReadByte() == 1) {
				value.b_stardust = (Int32?)buf.ReadInt32();
			} else {
				value.b_stardust = null;
			}
			return value;
		}
	}

	
	/// <summary>
	/// Craft job made of a kind string and a double time. PBuildingSpec's CRAFT case uses it as an
	/// optional payload.
	/// </summary>
	public class PBuildingCraft: IRequestPacket
	{
		public string kind;
		public double time;

		public PBuildingCraft() {}
		public static PBuildingCraft Create(string kind, double time)
		{
			return new PBuildingCraft(){kind = kind, time = time};
		}
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write(kind);
			buf.writer.Write(time);
		}

		public static PBuildingCraft Read(BinaryReader buf)
		{
			return new PBuildingCraft()
			{
				kind = buf.ReadString(),
				time = buf.ReadDouble()
			};
		}
	}

	
	/// <summary>
	/// Catalogue entry for a building kind, with five counted lists and two trailing optionals.
	/// Read has to consume fields in the same order Write emits them, so a new field must go into
	/// both at the same position.
	/// </summary>
	public class PBuildingInfo: IRequestPacket
	{
		public string bl_kind;
		public Int32 bl_size_0;
		public Int32 bl_size_1;
		public double bl_build_time;
		public List<proto.tuples.i_i> bl_level_unlock;
		public List<PCost> bl_price;
		public List<PCost> bl_start_price;
		public List<PCost> bl_finish_reward;
		public bool bl_can_buy;
		public Int32 bl_order;
		public List<PRequirements> bl_requirements;
		public bool bl_available;
		public bool bl_can_move;
		public string bl_analog;
		public uint? bl_time_speedup;

		public PBuildingInfo() {}
		public static PBuildingInfo Create(string bl_kind, Int32 bl_size_0, Int32 bl_size_1, double bl_build_time, List<proto.tuples.i_i> bl_level_unlock, List<PCost> bl_price, List<PCost> bl_start_price, List<PCost> bl_finish_reward, bool bl_can_buy, Int32 bl_order, List<PRequirements> bl_requirements, bool bl_available, bool bl_can_move, string bl_analog, uint? bl_time_speedup)
		{
			return new PBuildingInfo(){bl_kind = bl_kind, bl_size_0 = bl_size_0, bl_size_1 = bl_size_1, bl_build_time = bl_build_time, bl_level_unlock = bl_level_unlock, bl_price = bl_price, bl_start_price = bl_start_price, bl_finish_reward = bl_finish_reward, bl_can_buy = bl_can_buy, bl_order = bl_order, bl_requirements = bl_requirements, bl_available = bl_available, bl_can_move = bl_can_move, bl_analog = bl_analog, bl_time_speedup = bl_time_speedup};
		}
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write(bl_kind);
			buf.writer.Write(bl_size_0);
			buf.writer.Write(bl_size_1);
			buf.writer.Write(bl_build_time);
			if (bl_level_unlock == null) {
				buf.writer.Write((Int16)0);
			} else {
				buf.writer.Write((Int16)(bl_level_unlock.Count));
				for(var i = 0; i < bl_level_unlock.Count; i++)
				{
					bl_level_unlock[i].Write(buf);
				}
			}
			if (bl_price == null) {
				buf.writer.Write((Int16)0);
			} else {
				buf.writer.Write((Int16)(bl_price.Count));
				for(var i = 0; i < bl_price.Count; i++)
				{
					bl_price[i].Write(buf);
				}
			}
			if (bl_start_price == null) {
				buf.writer.Write((Int16)0);
			} else {
				buf.writer.Write((Int16)(bl_start_price.Count));
				for(var i = 0; i < bl_start_price.Count; i++)
				{
					bl_start_price[i].Write(buf);
				}
			}
			if (bl_finish_reward == null) {
				buf.writer.Write((Int16)0);
			} else {
				buf.writer.Write((Int16)(bl_finish_reward.Count));
				for(var i = 0; i < bl_finish_reward.Count; i++)
				{
					bl_finish_reward[i].Write(buf);
				}
			}
			buf.writer.Write(bl_can_buy);
			buf.writer.Write(bl_order);
			if (bl_requirements == null) {
				buf.writer.Write((Int16)0);
			} else {
				buf.writer.Write((Int16)(bl_requirements.Count));
				for(var i = 0; i < bl_requirements.Count; i++)
				{
					bl_requirements[i].Write(buf);
				}
			}
			buf.writer.Write(bl_available);
			buf.writer.Write(bl_can_move);
			// bl_analog uses the same presence byte as the nullable numbers. A null string writes
			// only the 0 byte and reads back as null.
			if(bl_analog != null) {
				buf.writer.Write((byte)1);
				buf.writer.Write(bl_analog);
			}
			else
			{
				buf.writer.Write((byte)0);
			}
			// The byte cast keeps only the low eight bits, so a bl_time_speedup of 300 is written
			// as 44 and reads back as 44.
			if(bl_time_speedup != null) {
				buf.writer.Write((byte)1);
				buf.writer.Write((byte)(bl_time_speedup.Value)); // ubyte
			}
			else
			{
				buf.writer.Write((byte)0);
			}
		}

		public static PBuildingInfo Read(BinaryReader buf)
		{
			var value = new PBuildingInfo();
			value.bl_kind = buf.ReadString();
			value.bl_size_0 = buf.ReadInt32();
			value.bl_size_1 = buf.ReadInt32();
			value.bl_build_time = buf.ReadDouble();
			var vector0_size = (int)buf.ReadUInt16();
			value.bl_level_unlock = new List<proto.tuples.i_i>(vector0_size);
			for(var i=0;i<vector0_size;i++)
			{
				value.bl_level_unlock.Add(proto.tuples.i_i.Read(buf));
			}
			var vector1_size = (int)buf.ReadUInt16();
			value.bl_price = new List<PCost>(vector1_size);
			for(var i=0;i<vector1_size;i++)
			{
				value.bl_price.Add(PCost.Read(buf));
			}
			var vector2_size = (int)buf.ReadUInt16();
			value.bl_start_price = new List<PCost>(vector2_size);
			for(var i=0;i<vector2_size;i++)
			{
				value.bl_start_price.Add(PCost.Read(buf));
			}
			var vector3_size = (int)buf.ReadUInt16();
			value.bl_finish_reward = new List<PCost>(vector3_size);
			for(var i=0;i<vector3_size;i++)
			{
				value.bl_finish_reward.Add(PCost.Read(buf));
			}
			value.bl_can_buy = buf.ReadBoolean();
			value.bl_order = buf.ReadInt32();
			// bl_requirements is read after bl_can_buy and bl_order, matching its position in
			// Write rather than sitting with the other lists.
			var vector4_size = (int)buf.ReadUInt16();
			value.bl_requirements = new List<PRequirements>(vector4_size);
			for(var i=0;i<vector4_size;i++)
			{
				value.bl_requirements.Add(PRequirements.Read(buf));
			}
			value.bl_available = buf.ReadBoolean();
			value.bl_can_move = buf.ReadBoolean();
			if(buf.ReadByte() == 1) {
				value.bl_analog = buf.ReadString();
			} else {
				value.bl_analog = null;
			}
			if(buf.ReadByte() == 1) {
				value.bl_time_speedup = (uint?)buf.ReadByte();
			} else {
				value.bl_time_speedup = null;
			}
			return value;
		}
	}

	
	/// <summary>
	/// Building behaviour: SIMPLE (0) carries nothing. CRAFT (1) carries a nested presence byte
	/// and, if that byte is set, a PBuildingCraft, so a CRAFT spec may have no current job.
	/// </summary>
	public class PBuildingSpec: IRequestPacket
	{
		public const uint CRAFT = 0x1;
		public const uint SIMPLE = 0x0;
		
		public uint variance;
		public object value;

		public PBuildingSpec() {}
		public static PBuildingSpec Create(uint variance, object value)
		{
			return new PBuildingSpec(){variance = variance, value = value};
		}
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write((byte)variance);
			switch(variance)
			{
				case 0x0:
					break;
				case 0x1:
					// Any value that is not a PBuildingCraft, null included, writes the 0 byte, so
					// Read rebuilds it as CRAFT with a null value.
					if((value as PBuildingCraft) != null)
					{
						buf.writer.Write((byte)1);
						(value as PBuildingCraft).Write(buf);
					}
					else
					{
						buf.writer.Write((byte)0);
					}
					break;
				default:
					throw new Exception("Packet incorrect");
			}
		}

		public static PBuildingSpec Read(BinaryReader buf)
		{
			var value = new PBuildingSpec();
			value.variance = (uint)buf.ReadByte();
			switch(value.variance)
			{
				case 0x0:
					break;
				case 0x1:
					if(buf.ReadByte() == 1) {
						value.value = PBuildingCraft.Read(buf);	
					} else {
						value.value = null;
					}
					break;
				default:
					throw new Exception("Packet incorrect");
			}
			return value;
		}
	}

	
	/// <summary>
	/// Construction state: RUINS (0), NEED_FINISH (2) and FINISHED (3) carry nothing, and
	/// IN_PROGRESS (1) carries one double.
	/// </summary>
	public class PBuildingState: IRequestPacket
	{
		public const uint FINISHED = 0x3;
		public const uint NEED_FINISH = 0x2;
		public const uint IN_PROGRESS = 0x1;
		public const uint RUINS = 0x0;
		
		public uint variance;
		public object value;

		public PBuildingState() {}
		public static PBuildingState Create(uint variance, object value)
		{
			return new PBuildingState(){variance = variance, value = value};
		}
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write((byte)variance);
			switch(variance)
			{
				case 0x0:
					break;
				case 0x1:
					// For IN_PROGRESS, value must be a boxed double; unboxing anything else throws
					// InvalidCastException.
					buf.writer.Write((Double)(value));
					break;
				case 0x2:
					break;
				case 0x3:
					break;
				default:
					throw new Exception("Packet incorrect");
			}
		}

		public static PBuildingState Read(BinaryReader buf)
		{
			var value = new PBuildingState();
			value.variance = (uint)buf.ReadByte();
			switch(value.variance)
			{
				case 0x0:
					break;
				case 0x1:
					value.value = buf.ReadDouble();	
					break;
				case 0x2:
					break;
				case 0x3:
					break;
				default:
					throw new Exception("Packet incorrect");
			}
			return value;
		}
	}

	
	/// <summary>
	/// Upgrade step for a building kind: kind, level, a counted price list and a capacity integer,
	/// in that order on the wire.
	/// </summary>
	public class PBuildingUpgradeInfo: IRequestPacket
	{
		public string bui_kind;
		public Int32 bui_level;
		public List<PCost> bui_price;
		public Int32 bui_capacity;

		public PBuildingUpgradeInfo() {}
		public static PBuildingUpgradeInfo Create(string bui_kind, Int32 bui_level, List<PCost> bui_price, Int32 bui_capacity)
		{
			return new PBuildingUpgradeInfo(){bui_kind = bui_kind, bui_level = bui_level, bui_price = bui_price, bui_capacity = bui_capacity};
		}
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write(bui_kind);
			buf.writer.Write(bui_level);
			if (bui_price == null) {
				buf.writer.Write((Int16)0);
			} else {
				buf.writer.Write((Int16)(bui_price.Count));
				for(var i = 0; i < bui_price.Count; i++)
				{
					bui_price[i].Write(buf);
				}
			}
			buf.writer.Write(bui_capacity);
		}

		public static PBuildingUpgradeInfo Read(BinaryReader buf)
		{
			var value = new PBuildingUpgradeInfo();
			value.bui_kind = buf.ReadString();
			value.bui_level = buf.ReadInt32();
			var vector0_size = (int)buf.ReadUInt16();
			value.bui_price = new List<PCost>(vector0_size);
			for(var i=0;i<vector0_size;i++)
			{
				value.bui_price.Add(PCost.Read(buf));
			}
			value.bui_capacity = buf.ReadInt32();
			return value;
		}
	}

	
	/// <summary>
	/// Rare item purchase: the kind string followed by a PBuyRareItemType choice, which has no
	/// presence byte and must be set to write.
	/// </summary>
	public class PBuyRareItem: IRequestPacket
	{
		public string ri_kind;
		public PBuyRareItemType ri_buy_type;

		public PBuyRareItem() {}
		public static PBuyRareItem Create(string ri_kind, PBuyRareItemType ri_buy_type)
		{
			return new PBuyRareItem(){ri_kind = ri_kind, ri_buy_type = ri_buy_type};
		}
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write(ri_kind);
			ri_buy_type.Write(buf);
		}

		public static PBuyRareItem Read(BinaryReader buf)
		{
			return new PBuyRareItem()
			{
				ri_kind = buf.ReadString(),
				ri_buy_type = PBuyRareItemType.Read(buf)
			};
		}
	}

	
	/// <summary>
	/// Purchase mode: CNT (0) carries a four-byte count. GROUP (1) carries nothing, so value is
	/// null after Read.
	/// </summary>
	public class PBuyRareItemType: IRequestPacket
	{
		public const uint GROUP = 0x1;
		public const uint CNT = 0x0;
		
		public uint variance;
		public object value;

		public PBuyRareItemType() {}
		public static PBuyRareItemType Create(uint variance, object value)
		{
			return new PBuyRareItemType(){variance = variance, value = value};
		}
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write((byte)variance);
			switch(variance)
			{
				case 0x0:
					// value must hold a boxed int; the unboxing cast rejects other numeric types
					// with InvalidCastException.
					buf.writer.Write((Int32)(value));
					break;
				case 0x1:
					break;
				default:
					throw new Exception("Packet incorrect");
			}
		}

		public static PBuyRareItemType Read(BinaryReader buf)
		{
			var value = new PBuyRareItemType();
			value.variance = (uint)buf.ReadByte();
			switch(value.variance)
			{
				case 0x0:
					value.value = buf.ReadInt32();	
					break;
				case 0x1:
					break;
				default:
					throw new Exception("Packet incorrect");
			}
			return value;
		}
	}
}
