/*
 * Encodes a quest as its name string followed by a one-byte count and that many PQuestTarget
 * entries. Read allocates the list with that count and then decodes each target.
 */
using proto;
using Plugins.Serialize;
using System.Collections.Generic;

namespace proto.model
{
	public class  PQuest: IRequestPacket
	{
		public string qname;
		public List<PQuestTarget> qtargets;
		
		public PQuest()
		{
		}
		public static PQuest Create(string qname, List<PQuestTarget> qtargets)
		{
			return new PQuest() {qname = qname, qtargets = qtargets};
		}
		
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write(qname);
			// A null list is written as count 0 and reads back as an empty list. The count is a
			// single byte, so lists of up to 255 targets round-trip.
			if (qtargets == null)
			{
				buf.writer.Write((byte)0);
			}
			else 
			{
				buf.writer.Write((byte)qtargets.Count);
				for(int i = 0; i < qtargets.Count; i++)
				{
					qtargets[i].Write(buf);
				}
			}
		}
		public static PQuest Read(BinaryReader buf)
		{
			var result = new PQuest();
			result.qname = buf.ReadString();
			var count_qtargets = buf.ReadByte();
			result.qtargets = new List<PQuestTarget>(count_qtargets);
			for(int i = 0; i < count_qtargets; i++)
			{
				result.qtargets.Add(PQuestTarget.Read(buf));
			}
			
			return result;
		}
	}
}
