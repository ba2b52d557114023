/*
 * Encodes a quest owner's dictionary entry as a kind string, level and experience ints, a counted
 * list of PCost bonuses, then icon and avatar strings. Read follows the same order, so the whole
 * bonus list must be consumed before the two trailing strings are read.
 */
using proto;
using Plugins.Serialize;
using System.Collections.Generic;

namespace proto.model
{
	public class  PQuestOwnerDict: IRequestPacket
	{
		public string qo_kind;
		public int qo_level;
		public int qo_experience;
		public List<PCost> qo_bonus;
		public string qo_icon;
		public string qo_avatar;
		
		public PQuestOwnerDict()
		{
		}
		public static PQuestOwnerDict Create(string qo_kind, int qo_level, int qo_experience, List<PCost> qo_bonus, string qo_icon, string qo_avatar)
		{
			return new PQuestOwnerDict() {qo_kind = qo_kind, qo_level = qo_level, qo_experience = qo_experience, qo_bonus = qo_bonus, qo_icon = qo_icon, qo_avatar = qo_avatar};
		}
		
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write(qo_kind);
			buf.writer.Write(qo_level);
			buf.writer.Write(qo_experience);
			// Null bonuses are written as count 0 and read back as an empty list. The 2-byte count
			// is read as unsigned, so up to 65535 entries round-trip.
			if (qo_bonus == null)
			{
				buf.writer.Write((short)0);
			}
			else 
			{
				buf.writer.Write((short)qo_bonus.Count);
				for(int i = 0; i < qo_bonus.Count; i++)
				{
					qo_bonus[i].Write(buf);
				}
			}
			buf.writer.Write(qo_icon);
			buf.writer.Write(qo_avatar);
		}
		public static PQuestOwnerDict Read(BinaryReader buf)
		{
			var result = new PQuestOwnerDict();
			result.qo_kind = buf.ReadString();
			result.qo_level = buf.ReadInt32();
			result.qo_experience = buf.ReadInt32();
			var count_qo_bonus = buf.ReadUInt16();
			result.qo_bonus = new List<PCost>(count_qo_bonus);
			for(int i = 0; i < count_qo_bonus; i++)
			{
				result.qo_bonus.Add(PCost.Read(buf));
			}
			result.qo_icon = buf.ReadString();
			result.qo_avatar = buf.ReadString();
			
			return result;
		}
	}
}
