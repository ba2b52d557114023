/*
 * Encodes a quest's display data in a fixed order: an icon string, a disabled flag, a counted list
 * of PQuestTargetInfo, an optional story, a refusal flag, a counted list of PCost prizes, and
 * optional achievement, owner and global blocks. Counted lists use a 2-byte length, and optional
 * members use a presence byte of 1 or 0. Read consumes exactly the sequence Write produces, so a
 * field added to one method must go at the same position in the other.
 */
using proto;
using Plugins.Serialize;
using System.Collections.Generic;

namespace proto.model
{
	public class  PQuestInfo: IRequestPacket
	{
		public string qi_icon;
		public bool qi_disabled;
		public List<PQuestTargetInfo> qi_targets;
		public string qi_story;
		public bool qi_refusal;
		public List<PCost> qi_prize;
		public PAchievement qi_achievement;
		public PQuestOwnerInfo qi_owner;
		public PQuestGlobalInfo qi_global;
		
		public PQuestInfo()
		{
		}
		public static PQuestInfo Create(string qi_icon, bool qi_disabled, List<PQuestTargetInfo> qi_targets, string qi_story, bool qi_refusal, List<PCost> qi_prize, PAchievement qi_achievement, PQuestOwnerInfo qi_owner, PQuestGlobalInfo qi_global)
		{
			return new PQuestInfo() {qi_icon = qi_icon, qi_disabled = qi_disabled, qi_targets = qi_targets, qi_story = qi_story, qi_refusal = qi_refusal, qi_prize = qi_prize, qi_achievement = qi_achievement, qi_owner = qi_owner, qi_global = qi_global};
		}
		
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write(qi_icon);
			buf.writer.Write(qi_disabled);
			// A null target list is written as count 0 and comes back from Read as an empty list,
			// not null; the same holds for qi_prize.
			if (qi_targets == null)
			{
				buf.writer.Write((short)0);
			}
			else 
			{
				// The count is written as a short and read as UInt16, so up to 65535 entries
				// round-trip; for example, 40000 goes out as -25536 and reads back as 40000.
				buf.writer.Write((short)qi_targets.Count);
				for(int i = 0; i < qi_targets.Count; i++)
				{
					qi_targets[i].Write(buf);
				}
			}
			if (qi_story != null)
			{
				buf.writer.Write((byte)1);
				buf.writer.Write(qi_story);
			}
			else
			{
				buf.writer.Write((byte)0);
			}
			buf.writer.Write(qi_refusal);
			if (qi_prize == null)
			{
				buf.writer.Write((short)0);
			}
			else 
			{
				buf.writer.Write((short)qi_prize.Count);
				for(int i = 0; i < qi_prize.Count; i++)
				{
					qi_prize[i].Write(buf);
				}
			}
			// Each optional block is written as a 1 followed by the block's own encoding, or as a
			// lone 0 when it is null.
			if (qi_achievement != null)
			{
				buf.writer.Write((byte)1);
				qi_achievement.Write(buf);
			}
			else
			{
				buf.writer.Write((byte)0);
			}
			if (qi_owner != null)
			{
				buf.writer.Write((byte)1);
				qi_owner.Write(buf);
			}
			else
			{
				buf.writer.Write((byte)0);
			}
			if (qi_global != null)
			{
				buf.writer.Write((byte)1);
				qi_global.Write(buf);
			}
			else
			{
				buf.writer.Write((byte)0);
			}
		}
		public static PQuestInfo Read(BinaryReader buf)
		{
			var result = new PQuestInfo();
			result.qi_icon = buf.ReadString();
			result.qi_disabled = buf.ReadBoolean();
			var count_qi_targets = buf.ReadUInt16();
			result.qi_targets = new List<PQuestTargetInfo>(count_qi_targets);
			for(int i = 0; i < count_qi_targets; i++)
			{
				result.qi_targets.Add(PQuestTargetInfo.Read(buf));
			}
			// Only a presence byte of exactly 1 reads the story string. Any other byte leaves
			// qi_story null, and decoding continues with the refusal flag.
			if (buf.ReadByte() == 1)
			{
				result.qi_story = buf.ReadString();
			}
			else
			{
				result.qi_story = null;
			}
			result.qi_refusal = buf.ReadBoolean();
			var count_qi_prize = buf.ReadUInt16();
			result.qi_prize = new List<PCost>(count_qi_prize);
			for(int i = 0; i < count_qi_prize; i++)
			{
				result.qi_prize.Add(PCost.Read(buf));
			}
			if (buf.ReadByte() == 1)
			{
				result.qi_achievement = PAchievement.Read(buf);
			}
			else
			{
				result.qi_achievement = null;
			}
			if (buf.ReadByte() == 1)
			{
				result.qi_owner = PQuestOwnerInfo.Read(buf);
			}
			else
			{
				result.qi_owner = null;
			}
			if (buf.ReadByte() == 1)
			{
				result.qi_global = PQuestGlobalInfo.Read(buf);
			}
			else
			{
				result.qi_global = null;
			}
			
			return result;
		}
	}
}
