/*
 * Encodes quest owner details as a kind string, an optional description behind a presence byte,
 * and an int points value.
 */
using proto;
using Plugins.Serialize;

namespace proto.model
{
	public class  PQuestOwnerInfo: IRequestPacket
	{
		public string qo_kind;
		public string qo_desc;
		public int qo_points;
		
		public PQuestOwnerInfo()
		{
		}
		public static PQuestOwnerInfo Create(string qo_kind, string qo_desc, int qo_points)
		{
			return new PQuestOwnerInfo() {qo_kind = qo_kind, qo_desc = qo_desc, qo_points = qo_points};
		}
		
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write(qo_kind);
			if (qo_desc != null)
			{
				buf.writer.Write((byte)1);
				buf.writer.Write(qo_desc);
			}
			else
			{
				buf.writer.Write((byte)0);
			}
			buf.writer.Write(qo_points);
		}
		public static PQuestOwnerInfo Read(BinaryReader buf)
		{
			var result = new PQuestOwnerInfo();
			result.qo_kind = buf.ReadString();
			// A presence byte of 1 means a description string follows. Any other value leaves
			// qo_desc null, and the next bytes are read as qo_points.
			if (buf.ReadByte() == 1)
			{
				result.qo_desc = buf.ReadString();
			}
			else
			{
				result.qo_desc = null;
			}
			result.qo_points = buf.ReadInt32();
			
			return result;
		}
	}
}
