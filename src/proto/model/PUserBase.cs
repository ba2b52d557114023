/*
 * Binary wire model of a user's public profile. It is written and read field by field in one fixed
 * order: five strings, level, sex, exp, a byte, a double timestamp and one more byte. PUser starts
 * its own encoding with this block.
 */
using proto.tuples;
using System.IO;

namespace proto.model
{
	public class PUserBase: IRequestPacket
	{
		public string id;
		public string name;
		public string avatar;
		public string avatar_small;
		public string avatar_big;
		public int level;
		public string sex;
		public int exp;
		/// <summary>
		/// Sent as one byte, so values above 255 lose their high bits.
		/// </summary>
		public uint quest_global_id;
		/// <summary>
		/// Stored and sent as an eight-byte double.
		/// </summary>
		public double last_visit_ts;
		/// <summary>
		/// Uses the same one-byte encoding as quest_global_id.
		/// </summary>
		public uint gifts_today_received;
		
		public PUserBase() {}
		
		public static PUserBase Create(string id, string name, string avatar, string avatar_small, string avatar_big, int level, string sex, int exp, uint quest_global_id, double last_visit_ts, uint gifts_today_received)
		{
			return new PUserBase() {id=id, name=name, avatar=avatar, avatar_small=avatar_small, avatar_big=avatar_big, level=level, sex=sex, exp=exp, quest_global_id=quest_global_id, last_visit_ts=last_visit_ts, gifts_today_received=gifts_today_received};
		}
		
		public void Write(BinaryBuffer buf)
		{
			// Every string field must be non-null here, because BinaryWriter throws on null
			// strings.
			buf.writer.Write(id);
			buf.writer.Write(name);
			buf.writer.Write(avatar);
			buf.writer.Write(avatar_small);
			buf.writer.Write(avatar_big);
			buf.writer.Write(level);
			buf.writer.Write(sex);
			buf.writer.Write(exp);
			buf.writer.Write((byte)quest_global_id);
			buf.writer.Write(last_visit_ts);
			buf.writer.Write((byte)gifts_today_received);
		}
		
		public static PUserBase Read(BinaryReader buf)
		{
			PUserBase __model = new PUserBase();
			__model.id = buf.ReadString();
			__model.name = buf.ReadString();
			__model.avatar = buf.ReadString();
			__model.avatar_small = buf.ReadString();
			__model.avatar_big = buf.ReadString();
			__model.level = buf.ReadInt32();
			__model.sex = buf.ReadString();
			__model.exp = buf.ReadInt32();
			__model.quest_global_id = buf.ReadByte();
			__model.last_visit_ts = buf.ReadDouble();
			__model.gifts_today_received = buf.ReadByte();
			return __model;
		}
	}
}
