/*
 * Encodes promotion data as two ints followed by a counted list of PCost bonuses. The list is
 * written as a 2-byte count followed by each element's own encoding.
 */
using proto;
using Plugins.Serialize;
using System.Collections.Generic;

namespace proto.model
{
	public class  PPromotionInfo: IRequestPacket
	{
		public int pr_level;
		public int pr_experience;
		public List<PCost> pr_bonus;
		
		public PPromotionInfo()
		{
		}
		public static PPromotionInfo Create(int pr_level, int pr_experience, List<PCost> pr_bonus)
		{
			return new PPromotionInfo() {pr_level = pr_level, pr_experience = pr_experience, pr_bonus = pr_bonus};
		}
		
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write(pr_level);
			buf.writer.Write(pr_experience);
			// A null list is written as count 0, so Read returns an empty list rather than null.
			if (pr_bonus == null)
			{
				buf.writer.Write((short)0);
			}
			else 
			{
				// The count is written as a short but read as UInt16, so 0 to 65535 round-trip;
				// for example, 40000 is written as -25536 and read back as 40000.
				buf.writer.Write((short)pr_bonus.Count);
				for(int i = 0; i < pr_bonus.Count; i++)
				{
					pr_bonus[i].Write(buf);
				}
			}
		}
		public static PPromotionInfo Read(BinaryReader buf)
		{
			var result = new PPromotionInfo();
			result.pr_level = buf.ReadInt32();
			result.pr_experience = buf.ReadInt32();
			var count_pr_bonus = buf.ReadUInt16();
			result.pr_bonus = new List<PCost>(count_pr_bonus);
			for(int i = 0; i < count_pr_bonus; i++)
			{
				result.pr_bonus.Add(PCost.Read(buf));
			}
			
			return result;
		}
	}
}
